/*
 * Removes this object over the network a given number of seconds after DeleteAfterSeconds is
 * called.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Photon.Pun;

public class DeleteExplosion : MonoBehaviour
{
    public void DeleteAfterSeconds(float seconds)
    {
        StartCoroutine(DeleteAfter(seconds));
    }

    IEnumerator DeleteAfter(float seconds)
    {
        yield return new WaitForSeconds(seconds);
        PhotonNetwork.Destroy(this.gameObject);
    }
}
