/*
 * Healing zone that also hurts enemies. On Start it heals once, then on each of four one-second
 * ticks heals every Player-tagged collider within radius and damages every Enemy-tagged one by the
 * same healAmount. It destroys itself over the network one second after the last tick: five heals
 * and four damage hits in about five seconds.
 */
using Photon.Pun;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class CircleOfAid : MonoBehaviour
{
    public int healAmount = 5;
    public int radius = 1;

    void Start()
    {
        StartCoroutine(TickEverySecond(4f));
    }

    IEnumerator TickEverySecond(float timer)
    {
        Heal();
        // timer is a float compared with an int counter, so 4f gives iterations 0 to 3.
        for (int i = 0; i < timer; i++)
        {
            yield return new WaitForSeconds(1f);
            Heal();
            Damage();
        }

        // the last tick's particles are removed by this object's coroutines
        yield return new WaitForSeconds(1f);
        PhotonNetwork.Destroy(this.gameObject);
    }

    private void Heal()
    {
        Collider2D[] hitColliders = Physics2D.OverlapCircleAll(this.gameObject.transform.localPosition, radius);
        foreach (var hitCollider in hitColliders)
        {
            if (hitCollider.gameObject.tag == "Player")
            {
                print("Heal Area: " + hitCollider.gameObject.transform.name + " for: " + Convert.ToString(healAmount));
                // Every Player-tagged collider in range must carry a PlayerStats component, just
                // as Damage needs EnemyStats on each Enemy-tagged one.
                hitCollider.gameObject.GetComponent<PlayerStats>().ChangeHealth(healAmount);
                // Each hit spawns its own networked particle effect, which this object's coroutine
                // removes one second later.
                StartCoroutine(HealParticles(hitCollider.gameObject));
            }
        }
    }

    IEnumerator HealParticles(GameObject spawnPos)
    {
        GameObject healParticles = PhotonNetwork.Instantiate(System.IO.Path.Combine("PhotonPrefabs", "Particles", "HealParticles"), spawnPos.transform.position, spawnPos.transform.rotation);
        yield return new WaitForSeconds(1f);

        PhotonNetwork.Destroy(healParticles);
    }

    private void Damage()
    {
        Collider2D[] hitColliders = Physics2D.OverlapCircleAll(this.gameObject.transform.localPosition, radius);
        foreach (var hitCollider in hitColliders)
        {
            if (hitCollider.gameObject.tag == "Enemy")
            {
                print("Heal Area hit: " + hitCollider.gameObject.transform.name + " for: " + Convert.ToString(healAmount));
                hitCollider.gameObject.GetComponent<EnemyStats>().ChangeHealth(-healAmount);
                StartCoroutine(DamageParticles(hitCollider.gameObject));
            }
        }
    }

    IEnumerator DamageParticles(GameObject spawnPos)
    {
        GameObject damageParticles = PhotonNetwork.Instantiate(System.IO.Path.Combine("PhotonPrefabs", "Particles", "DamageParticles"), spawnPos.transform.position, spawnPos.transform.rotation);
        yield return new WaitForSeconds(1f);

        PhotonNetwork.Destroy(damageParticles);
    }
}
