/*
 * Copies the owning player's level and stats into UI text fields every frame.
 */
using UnityEngine;
using UnityEngine.UI; 

public class statDisplayText : MonoBehaviour
{

    public Text lvlValue;
    public Text hpValue;
    public Text manaValue;
    public Text strValue;
    public Text dexValue;
    public Text intValue;
    public Text statPointsValue;
    public Text armorValue;
    PlayerStats myPlayerStats;
    PlayerLeveling myPlayerLvl;


   void Start()
    {
        // Climbs to the nearest Canvas above this object, then to the PlayerStats on that canvas
        // or one of its ancestors, so the panel must sit under a canvas that belongs to the
        // player.
        myPlayerStats = gameObject.GetComponentInParent<Canvas>().GetComponentInParent<PlayerStats>();
        myPlayerLvl = gameObject.GetComponentInParent<Canvas>().GetComponentInParent<PlayerLeveling>();
    }


    /// <summary>
    /// The fields are rewritten every frame, so stat changes show up without any event wiring.
    /// </summary>
    void Update()
    {
        lvlValue.text = myPlayerLvl.playerLevel.ToString();
        hpValue.text = myPlayerStats.maxHealth.ToString();
        manaValue.text = myPlayerStats.maxMana.ToString();
        armorValue.text = myPlayerStats.armor.ToString();
        strValue.text = myPlayerStats.strength.ToString();
        dexValue.text = myPlayerStats.dexterity.ToString();
        intValue.text = myPlayerStats.intelligence.ToString();
        statPointsValue.text = myPlayerStats.statPoints.ToString();


    }
}
