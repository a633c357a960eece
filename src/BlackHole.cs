/*
 * Pulls nearby enemies toward a moving point for a fixed time. Start launches Tick, which every
 * 0.05 seconds runs PullIn and counts down tickUntillEnd, destroying the object over the network
 * once the count drops below 1; the default 250 ticks last about 12.5 seconds.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Photon.Pun;

public class BlackHole : MonoBehaviour
{
    Vector2 initialVel;
    public int tickUntillEnd = 250;
    void Start()
    {
        StartCoroutine(Tick());

        initialVel = gameObject.GetComponent<Rigidbody2D>().velocity;
    }
    IEnumerator Tick()
    {
        while (true)
        {
            yield return new WaitForSeconds(.05f);
            PullIn();

            tickUntillEnd--;
            if (tickUntillEnd < 1)
                PhotonNetwork.Destroy(this.gameObject);
        }
    }

    private void PullIn()
    {
        float radius = 2.2f;
        Collider2D[] hitColliders = Physics2D.OverlapCircleAll(this.gameObject.transform.localPosition, radius);
        foreach (var hitCollider in hitColliders)
        {

            if (hitCollider.gameObject.tag == "Enemy")
            {
                print("Pulled In: " + hitCollider.gameObject.transform.name);

                // A negative force with radius 8 points toward the hole; since only colliders
                // within 2.2 are found, the factor 1 - distance/8 stays between 0.725 and 1,
                // giving a pull between about 94 and 130.
                hitCollider.GetComponent<Rigidbody2D>().AddExplosionForce(-130f, this.gameObject.transform.localPosition, 8f);
            }
        }

    }
}
