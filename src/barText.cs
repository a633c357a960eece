/*
 * Every frame, writes the owning player's health into a text field as current/max, for example
 * 80/100.
 */
using UnityEngine;
using UnityEngine.UI;

public class barText : MonoBehaviour
{
    public Text statValue;
    private PlayerStats myPlayerStats;

    private void Start()
    {

        myPlayerStats = gameObject.GetComponentInParent<Canvas>().GetComponentInParent<PlayerStats>();
    }

    void Update()
    {
        statValue.text = myPlayerStats.currentHealth + "/" + myPlayerStats.maxHealth;
    }
}
