/*
 * Computes heavy-slash damage as strength × 20 × skillLevels[1] from the PlayerStats two levels
 * up. Strength 3 with level 2 gives 120.
 */
using Photon.Pun;
using UnityEngine;

public class HeavySlash : MonoBehaviour
{
    private PlayerStats playerStats;

    public int CalculateDamage()
    {
        playerStats = gameObject.transform.parent.parent.gameObject.GetComponent<PlayerStats>();
        return playerStats.strength * 20 * playerStats.skillLevels[1];
    }
}
