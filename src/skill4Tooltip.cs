using UnityEngine;
using UnityEngine.EventSystems;


/// <summary>
/// Sets the shared tooltip to the fourth skill of the player's class, chosen by
/// AvatarSetup.characterValue (0, 1 or 2). It shows skillWindow on pointer enter and hides it on
/// exit. Every tooltip slot writes to the same skillTooltip texts.
/// </summary>
public class skill4Tooltip : MonoBehaviour, IPointerEnterHandler, IPointerExitHandler
{
    public skillTooltipWindow skillTooltip;
    public GameObject skillWindow;
    
    public void OnPointerEnter(PointerEventData eventData)
    {
        AvatarSetup avatarSetup = GetComponentInParent<AvatarSetup>();
       
        
        
        // An unmatched class value leaves the last written texts in place.
        if (avatarSetup.characterValue == 0)
        {
            skillTooltip.skillName.text = "Dimensional Swing";
            skillTooltip.skillDescription.text = "Attack enemies around you";
        }
        else if (avatarSetup.characterValue == 1)
        {
            skillTooltip.skillName.text = "Multishot";
            skillTooltip.skillDescription.text = "Launches multiple arrows in the chosen direction";
        }
        else if (avatarSetup.characterValue == 2)
        {
            skillTooltip.skillName.text = "Black Hole";
            skillTooltip.skillDescription.text = "Launches a hole in chosen direction\nthat pull in all enemies on its path";
        }
        
        
        // The window appears whether or not a branch matched.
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
