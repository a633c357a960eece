/*
 * Destroys this object at start on every client except the one that owns the player it belongs to.
 */
using UnityEngine;
using UnityEngine.UI;
using Photon.Pun;

public class InfoBarsStatic : MonoBehaviour
{

    private void Start()
    {
        if (this.GetComponentInParent<Canvas>().GetComponentInParent<PlayerMovement>().PV.IsMine == false)
        {
            Destroy(gameObject);
        }
    }
}
