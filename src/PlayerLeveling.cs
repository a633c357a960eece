/*
 * Tracks a player's level and experience. Each gain can cause several level-ups. Each level-up
 * raises the sibling PlayerStats' points and maximums, refills health and mana, and refreshes the
 * skill and stat windows. The stats are saved after every gain.
 */
using UnityEngine;

public class PlayerLeveling : MonoBehaviour
{
    public int playerLevel= 1;
    public int currentExperience = 0;
    public int requiredExperience = 100;

    public AudioSource lvlUpSound;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    public void GainExperience(int amount)
    {
        currentExperience += amount;

        while(currentExperience >= requiredExperience)
        {
            currentExperience -= requiredExperience;
            LevelUp();
        }
        this.gameObject.GetComponent<PlayerStats>().Save();
    }

    // Update is called once per frame
    void Update()
    {

    }

    private void LevelUp()
    {
        lvlUpSound.Play();
        playerLevel++;
        this.gameObject.GetComponent<PlayerStats>().statPoints++;
        this.gameObject.GetComponent<PlayerStats>().skillPoints++;

        this.gameObject.GetComponent<PlayerStats>().maxHealth += 10;
        this.gameObject.GetComponent<PlayerStats>().maxMana += 10;
        // The cast truncates the result: 100 becomes 125, and 125 becomes 156.
        requiredExperience = (int)(requiredExperience * 1.25f);
        // Refills health and mana to the maximums raised just above.
        this.gameObject.GetComponent<PlayerStats>().Restore(100);

        try
        {
            // Any failure is swallowed, so leveling still works when no such window object exists
            // in the scene.
            GameObject.Find("SkillsWindowController").GetComponent<SkillsWindowController>().AreButtonsActive();
        }
        catch { }

        try
        {
            GameObject.Find("StatsController").GetComponent<StatsController>().AreButtonsActive();
        }
        catch { }
    }
}
