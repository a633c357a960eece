/*
 * Implements a networked projectile that records where it spawned and destroys itself through
 * PhotonNetwork on any trigger contact.
 */
using Photon.Pun;
using UnityEngine;

public class NewBehaviourScript : MonoBehaviourPun
{
    private PhotonView PV;
    public Rigidbody2D rb;
    private Vector2 startingPosition;
    public float maxRange = 50f;
    
    System.Collections.IEnumerator destroyBullet()
    {
        yield return new WaitForSeconds(1f);
        GetComponent<PhotonView>().RPC("destroy", RpcTarget.AllBuffered);
    }
    
    // Start is called before the first frame update
    void Start()
    {
        if (PhotonNetwork.IsMasterClient) GetComponent<PhotonTransformView>().m_UseLocal = true;
        PV = GetComponent<PhotonView>();
        startingPosition = transform.position;
    }

    // Update is called once per frame
    void Update()
    {
        if (Vector3.Distance(transform.position, startingPosition) >= maxRange)
        {
        }
    }



    void OnTriggerEnter2D(Collider2D collision)
    {
       // This calls destroy directly rather than through an RPC, so the destroy is issued by
       // whichever client detects the trigger.
       destroy();
    }

    [PunRPC]
    void destroy()
    {
        PhotonNetwork.Destroy(gameObject);
    }
}
