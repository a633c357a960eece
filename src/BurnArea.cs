/*
 * Damages every collider tagged Enemy within a radius of 50, once at spawn and then once per
 * second. The number of later ticks comes from timer, and the object is then removed over the
 * network.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Photon.Pun;
using UnityEngine.UI;
using System;

public class BurnArea : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        StartCoroutine(BurnEverySecond(timer));
    }

    IEnumerator BurnEverySecond(float timer)
    {
        Burn(50);
        // Loops once for each whole number below timer: timer 1 gives one extra tick, so two burns
        // in all, and timer 2.5 gives three extra ticks.
        for(int i = 0; i < timer; i++)
        {
            yield return new WaitForSeconds(1);
            Burn(50);
        }
        PhotonNetwork.Destroy(this.gameObject);

    }
    void Burn(float radius = 50)
    {
        Collider2D[] nearbyEnemies = Physics2D.OverlapCircleAll(gameObject.transform.localPosition, radius);
        foreach (Collider2D collider in nearbyEnemies)
        { 
            if (collider.gameObject.tag == "Enemy")
            {
                print("Burn Area hit: " + collider.gameObject.transform.name + " for: " + Convert.ToString(damage));
                // Damage is passed as a negative health change.
                collider.gameObject.GetComponent<EnemyStats>().ChangeHealth(-damage);
            }
        }
    }
    public float timer = 1f;
    public int damage = 1;
}
