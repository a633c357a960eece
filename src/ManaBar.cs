/*
 * Each frame sets the slider's range and value from the owning player's max and current mana; the
 * PlayerStats is found above the enclosing Canvas.
 */
using UnityEngine;
using UnityEngine.UI;

public class ManaBar : MonoBehaviour
{
    public Slider slider;
    private PlayerStats myPlayerStats;

    public void Start()
    {
        myPlayerStats = gameObject.GetComponentInParent<Canvas>().GetComponentInParent<PlayerStats>();
        
    }

    public void Update()
    {
        slider.maxValue = myPlayerStats.maxMana;
        slider.value = myPlayerStats.currentMana;
    }
}
