/*
 * The knight's sword, the child "Sword" of the SwordP weapon. Attack swings the weapon through an
 * arc and removes it over the network when the swing ends. Damage comes from the strength of the
 * PlayerStats two levels up, the avatar that holds the weapon.
 */
using System.Collections;
using Photon.Pun;
using UnityEngine;

public class Sword : MonoBehaviour
{
    public float swingAngle = 120f;
    public float swingTime = 0.3f;

    private PlayerStats playerStats;

    public void Attack()
    {
        StartCoroutine(Swing());
    }

    IEnumerator Swing()
    {
        Transform weapon = transform.parent;
        Quaternion start = weapon.rotation * Quaternion.Euler(0f, 0f, swingAngle / 2);
        for (float time = 0f; time < swingTime; time += Time.deltaTime)
        {
            weapon.rotation = start * Quaternion.Euler(0f, 0f, -swingAngle * time / swingTime);
            yield return null;
        }
        PhotonNetwork.Destroy(weapon.gameObject);
    }

    public int CalculateDamage()
    {
        playerStats = gameObject.transform.parent.parent.gameObject.GetComponent<PlayerStats>();
        return playerStats.strength * 5;
    }
}
