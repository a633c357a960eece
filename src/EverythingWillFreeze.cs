/*
 * Freezes enemies around the spot where it was spawned: Start runs three pulses 0.4 seconds apart.
 * Each pulse makes every Enemy-tagged rigidbody within radius Static for 2 seconds and then
 * Dynamic again.
 */
using Photon.Pun;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class EverythingWillFreeze : MonoBehaviour
{
    public float radius = 2.5f;
    void Start()
    {
        StartCoroutine(TickEvery(3f, 0.4f));
    }

    IEnumerator TickEvery(float timer, float tickTime)
    {
        // timer counts pulses, not seconds: 3f gives pulses at 0, 0.4 and 0.8 seconds.
        for (int i = 0; i < timer; i++)
        {
            FreezeEnemies();
            yield return new WaitForSeconds(tickTime);
        }
    }

    private void FreezeEnemies()
    {
        Collider2D[] hitColliders = Physics2D.OverlapCircleAll(this.gameObject.transform.localPosition, radius);
        foreach (var hitCollider in hitColliders)
        {
            if (hitCollider.gameObject.tag == "Enemy")
            {
                print("EWF(freeze) Area: " + hitCollider.gameObject.transform.name);
                StartCoroutine(FreezeTimer(hitCollider.gameObject, 2f));
                
            }
        }
    }

    IEnumerator FreezeTimer(GameObject enemy, float seconds)
    {       
        enemy.gameObject.GetComponent<Rigidbody2D>().bodyType = RigidbodyType2D.Static;
        yield return new WaitForSeconds(seconds);
        
        // An enemy caught by all three pulses stays Static only until the first timer ends at 2.0
        // seconds; the later timers set Dynamic again at 2.4 and 2.8.
        enemy.gameObject.GetComponent<Rigidbody2D>().bodyType = RigidbodyType2D.Dynamic;
    }

    public void Frozen()
    {
        this.gameObject.GetComponent<Animator>().SetBool("Frozen", true);
    }

}
