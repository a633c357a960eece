using Photon.Pun;
using UnityEngine;

public class EnemyBullet : MonoBehaviour
{
    private PhotonView PV;
    public float speed = 20f;
    public Transform player;

    

    // Start is called before the first frame update
    void Start()
    {
        player = GameObject.FindGameObjectWithTag("Player").GetComponent<Transform>();
    }
    
    // Update is called once per frame
    void Update()
    {
        player = GameObject.FindGameObjectWithTag("Player").GetComponent<Transform>();
        transform.LookAt(player);
        transform.Translate(Vector2.up * Time.deltaTime * speed);
    }
    
    void OnCollisionEnter2D(Collision2D collision)
    {
       
            PhotonNetwork.Destroy(gameObject);
        
    }
}
