/*
 * Each frame copies the owning player's max and current mana into the slider of the ManaBar on the
 * same object; PlayerStats is found above the enclosing Canvas.
 */
using UnityEngine;

public class UIManaBarMoving : MonoBehaviour
{
    private PlayerStats myPlayerStats;
    private ManaBar myManaBar;

    // Start is called before the first frame update
    void Start()
    {
        myPlayerStats = gameObject.GetComponentInParent<Canvas>().GetComponentInParent<PlayerStats>();
        myManaBar = gameObject.GetComponent<ManaBar>();
    }

    // Update is called once per frame
    void Update()
    {
        myManaBar.slider.maxValue = myPlayerStats.maxMana;
        myManaBar.slider.value = myPlayerStats.currentMana;
    }
}
