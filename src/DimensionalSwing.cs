/*
 * Holds the caster's stats for a spawned swing effect, computes its damage and removes it over the
 * network.
 */
using UnityEngine;
using Photon.Pun;

public class DimensionalSwing : MonoBehaviour
{
    public PlayerStats playerStats;

    public int CalculateDamage()
    {
        // Example: strength 10 at skill level 3 gives 15 + 10 + 6 = 31.
        return 15 + playerStats.strength + (playerStats.skillLevels[3] * 2);
    }

    public void DestroyMe()
    {
        PhotonNetwork.Destroy(this.gameObject);
    }
}
