/*
 * Switches a Text colour between normal and hover tints as the pointer enters and leaves, and
 * resets it to normal whenever the component is enabled or disabled.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace Photon.Chat.UtilityScripts
{
    [RequireComponent(typeof(Text))]
    public class TextButtonTransition : MonoBehaviour, IPointerEnterHandler, IPointerExitHandler
    {
        public Color NormalColor = Color.white;
        public Color HoverColor = Color.black;

        private Text _text;
        public Selectable Selectable;

        public void Awake()
        {
            _text = this.GetComponent<Text>();
        }

        public void OnEnable()
        {
            // Resetting here clears any hover tint left when the object was hidden under the
            // pointer.
            this._text.color = this.NormalColor;
        }

        public void OnDisable()
        {
            this._text.color = this.NormalColor;
        }

        public void OnPointerEnter(PointerEventData eventData)
        {
            // With no Selectable set, the hover tint always applies; with one set, a
            // non-interactable control keeps its colour on both enter and exit.
            if (this.Selectable == null || this.Selectable.IsInteractable())
            {
                this._text.color = this.HoverColor;
            }
        }

        public void OnPointerExit(PointerEventData eventData)
        {
            if (this.Selectable == null || this.Selectable.IsInteractable())
            {
                this._text.color = this.NormalColor;
            }
        }
    }
}
