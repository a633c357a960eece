/*
 * Keeps a floating health bar's slider in line with a player's health. On the locally owned player
 * it removes the bar's parent instead.
 */
using UnityEngine;

public class UIHealthBarMoving : MonoBehaviour
{
    private PlayerStats myPlayerStats;
    private HealthBar myHealthBar;

    // Start is called before the first frame update
    void Start()
    {
        

        if (gameObject.GetComponentInParent<Canvas>().GetComponentInParent<PlayerMovement>().PV.IsMine)
        {
            
            // Destroy takes effect at the end of the frame, so the lookups below still run on this
            // frame.
            Destroy(transform.parent.gameObject);
            
        }
        
        myPlayerStats = gameObject.GetComponentInParent<Canvas>().GetComponentInParent<PlayerStats>();
        myHealthBar = gameObject.GetComponent<HealthBar>();
        
    }

    // Update is called once per frame
    void Update()
    {
        myHealthBar.slider.maxValue = myPlayerStats.maxHealth;
        myHealthBar.slider.value = myPlayerStats.currentHealth;
    }
}
