/*
 * Computes skill damage from player stats and can remove its object over the network.
 */
using UnityEngine;
using Photon.Pun;

public class ArrowRain : MonoBehaviour
{
    private int damage;

    public PlayerStats playerStats;

    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }
    public int CalculateDamage()
    {
        // Dexterity 5 and skill level 2 give 50 + 20 = 70.
        return (playerStats.dexterity * 10) + (playerStats.skillLevels[1] * 10);
    }

    public void DestroyMe()
    {
        PhotonNetwork.Destroy(this.gameObject);
    }
}
