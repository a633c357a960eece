/*
 * Shows or hides four skill buttons depending on whether the player has skill points. Each button
 * press spends one point to raise that skill's level.
 */
using UnityEngine;
using UnityEngine.UI;

public class SkillsWindowController : MonoBehaviour
{
    private PlayerStats myPlayerStats;
    GameObject[] skillButtons;
    GameObject skillButton1;
    GameObject skillButton2;
    GameObject skillButton3;
    GameObject skillButton4;
    /// <summary>
    /// Starts true so that the first AreButtonsActive call hides the buttons when there are no
    /// points. After that, the flag stops SetActive from running again for an unchanged state.
    /// </summary>
    private bool isEnabled = true;

    // Start is called before the first frame update
    void Start()
    {
        // PlayerStats must be exactly three levels up the hierarchy.
        myPlayerStats = gameObject.transform.parent.parent.parent.GetComponent<PlayerStats>();
        // GameObject.Find returns only active objects, so the buttons must be active when Start
        // runs.
        skillButton1 = GameObject.Find("skill1_button");
        skillButton2 = GameObject.Find("skill2_button");
        skillButton3 = GameObject.Find("skill3_button");
        skillButton4 = GameObject.Find("skill4_button");
        AreButtonsActive();
    }

    void Update()
    {
        
    }

    public void AreButtonsActive()
    {
        if (myPlayerStats.skillPoints > 0)
        {
            if(isEnabled == false)
            {
                skillButton1.SetActive(true);
                skillButton2.SetActive(true);
                skillButton3.SetActive(true);
                skillButton4.SetActive(true);
                isEnabled = true;
            }
        }
        else
        {
            if(isEnabled == true)
            {
                skillButton1.SetActive(false);
                skillButton2.SetActive(false);
                skillButton3.SetActive(false);
                skillButton4.SetActive(false);
                isEnabled = false;
            }
        }
    }

    /// <summary>
    /// buttonNumber indexes skillLevels directly. A button wired with 2 raises skillLevels[2] and
    /// costs one point, and reaching zero points hides all four buttons.
    /// </summary>
    public void AddSkill(int buttonNumber)
    {
        if (myPlayerStats.skillPoints > 0)
        {
            myPlayerStats.skillLevels[buttonNumber]++;
            myPlayerStats.skillPoints--;
            AreButtonsActive();
        }
    }
}
