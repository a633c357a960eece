/*
 * Each frame copies the owning PlayerStats' maximum and current health into the slider. The stats
 * are found through the parents of the enclosing Canvas.
 */
using UnityEngine;
using UnityEngine.UI;

public class HealthBar : MonoBehaviour
{
    public Slider slider;
    PlayerStats myPlayerStats;
    public void Start()
    {
        myPlayerStats = GetComponentInParent<Canvas>().GetComponentInParent<PlayerStats>();
    }
    // Update is called once per frame
    public void Update()
    {
        slider.maxValue = myPlayerStats.maxHealth;
        slider.value = myPlayerStats.currentHealth;
    }
}
