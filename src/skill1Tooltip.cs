/*
 * Fills the shared tooltip window with the name and description of the first skill for the
 * character class set in AvatarSetup.characterValue, and shows the window while the pointer is
 * over this element. Values 0, 1 and 2 each have their own text. Moving the pointer off hides the
 * window again.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class skill1Tooltip : MonoBehaviour, IPointerEnterHandler, IPointerExitHandler
{   
    public skillTooltipWindow skillTooltip;
    public GameObject skillWindow;
    
    public void OnPointerEnter(PointerEventData eventData)
    {
        // GetComponentInParent also checks this object, then walks up through its parents.
        AvatarSetup avatarSetup = GetComponentInParent<AvatarSetup>();
        // A characterValue outside 0 to 2 leaves whatever text the window last held, but the
        // window is still shown.
        if (avatarSetup.characterValue == 0)
        {
            skillTooltip.skillName.text = "Bash";
            skillTooltip.skillDescription.text = "You fast dash to selected location\nand push back enemy";
        }
        else if (avatarSetup.characterValue == 1)
        {
            skillTooltip.skillName.text = "Magic Arrow";
            skillTooltip.skillDescription.text = "Fires an arrow that pierces enemies\nand deal additional damage ";
        }
        else if (avatarSetup.characterValue == 2)
        {
            skillTooltip.skillName.text = "Fireball";
            skillTooltip.skillDescription.text = "Fires a fire projectile that explodes\nwhen it hits an enemy";
        }
        
        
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
