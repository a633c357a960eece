/*
 * Provides two calls that network-destroy either this object's parent or this object itself.
 */
using Photon.Pun;
using UnityEngine;

public class HeavySlashEventAnim : MonoBehaviour
{
    public void destroyMyParent()
    {
        PhotonNetwork.Destroy(gameObject.transform.parent.gameObject);
    }

    public void destroyMe()
    {
        PhotonNetwork.Destroy(gameObject);
    }
}
