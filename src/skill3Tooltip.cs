using UnityEngine;
using UnityEngine.EventSystems;

/// <summary>
/// Fills the shared tooltip window with the third skill's name and description for the current
/// character class, and shows the window while the pointer is over this element. Leaving hides it.
/// The class comes from AvatarSetup.characterValue on this object or a parent.
/// </summary>
public class skill3Tooltip : MonoBehaviour, IPointerEnterHandler, IPointerExitHandler
{
    public skillTooltipWindow skillTooltip;
    public GameObject skillWindow;
    
    public void OnPointerEnter(PointerEventData eventData)
    {
        AvatarSetup avatarSetup = GetComponentInParent<AvatarSetup>();
        
        
        
        // The text is written only for values 0 to 2. Other values keep the earlier text in the
        // shared window.
        if (avatarSetup.characterValue == 0)
        {
            skillTooltip.skillName.text = "Prayer";
            skillTooltip.skillDescription.text = "Gives you additional armor.\nDuring prayer you can't move";
        }
        else if (avatarSetup.characterValue == 1)
        {
            skillTooltip.skillName.text = "Wind's Grace";
            skillTooltip.skillDescription.text = "Gives you additional dexterity and movement speed";
        }
        else if (avatarSetup.characterValue == 2)
        {
            skillTooltip.skillName.text = "Everything will freeze";
            skillTooltip.skillDescription.text = "Places a freezing circle on your location\nthat stops enemies";
        }
      
        // This runs in every case, so the window always appears on pointer enter.
        skillWindow.SetActive(true);
    }

    public void OnPointerExit(PointerEventData eventData)
    {
        skillWindow.SetActive(false);
    }

    void Start()
    {

    }

    void Update()
    {

    }
}
