using UnityEngine;
using UnityEngine.EventSystems;

/// <summary>
/// Works like the other tooltip handlers, but for the second skill slot. On pointer enter it picks
/// the text for that slot's skill from AvatarSetup.characterValue, writes it into the shared
/// skillTooltip, and shows skillWindow. On pointer exit it hides the window.
/// </summary>
public class skill2Tooltip : MonoBehaviour, IPointerEnterHandler, IPointerExitHandler
{
    public skillTooltipWindow skillTooltip;
    public GameObject skillWindow;
    
    public void OnPointerEnter(PointerEventData eventData)
    {
        AvatarSetup avatarSetup = GetComponentInParent<AvatarSetup>();
        // Only values 0, 1 and 2 change the text. Any other value shows the window with the
        // previous skill's text still in it.
        if (avatarSetup.characterValue == 0)
        {
            skillTooltip.skillName.text = "Heavy Blow";
            skillTooltip.skillDescription.text = "Attack enemies in a cone\nin the chosen direction";
        }
        else if (avatarSetup.characterValue == 1)
        {
            skillTooltip.skillName.text = "Rain of Arrows";
            skillTooltip.skillDescription.text = "Launches rain of arrows on selected location.\nDuring rain you can't move";
        }
        else if (avatarSetup.characterValue == 2)
        {
            skillTooltip.skillName.text = "Circle of Aid";
            skillTooltip.skillDescription.text = "Places a circle on your location that\nheals players inside it and deals\ndamage to enemies";
        }
        
        
        
      
        // The window is shown even when no branch matched.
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
