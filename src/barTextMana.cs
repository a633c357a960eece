/*
 * Every frame, writes the owning player's mana into a text field as current/max, for example
 * 40/60.
 */
using UnityEngine;
using UnityEngine.UI;

public class barTextMana : MonoBehaviour
{
    public Text statValue;
    private PlayerStats myPlayerStats;

    private void Start()
    {

        myPlayerStats = gameObject.GetComponentInParent<Canvas>().GetComponentInParent<PlayerStats>();
    }

    void Update()
    {
        statValue.text = myPlayerStats.currentMana + "/" + myPlayerStats.maxMana;
    }
}
