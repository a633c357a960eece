/*
 * Fills a slider with the player's current experience out of the required amount.
 */
using UnityEngine;
using UnityEngine.UI;

public class xpBar : MonoBehaviour {

    public Slider slider;
    PlayerLeveling myPlayerXp;

    // Use this for initialization
    void Start () {
        myPlayerXp = gameObject.GetComponentInParent<Canvas>().GetComponentInParent<PlayerLeveling>();
    }
	
	// Update is called once per frame
	void Update () {
        // The maximum is set first because the slider clamps its value: with an old maximum of
        // 100, setting 150 first would leave it stuck at 100.
        slider.maxValue = myPlayerXp.requiredExperience;
        slider.value = myPlayerXp.currentExperience;
    }
}
