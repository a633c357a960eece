/*
 * Shows the player's experience as current over required, for example 150/200, refreshed every
 * frame.
 */
using UnityEngine;
using UnityEngine.UI;

public class xpBarText : MonoBehaviour {

    public Text xpValue;
    PlayerLeveling myPlayerXp;

    // Use this for initialization
    void Start()
    {
        myPlayerXp = gameObject.GetComponentInParent<Canvas>().GetComponentInParent<PlayerLeveling>();
    }

    // Update is called once per frame
    void Update()
    {
        xpValue.text = myPlayerXp.currentExperience + "/" + myPlayerXp.requiredExperience ;
    }
}
