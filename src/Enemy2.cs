/*
 * Moves an enemy directly with MoveTowards, without physics, through four boolean states: patrol,
 * chase, attack and back. Update steps these states every frame. The counters chaseTime and
 * waitTime count frames, not seconds. Patrol wanders to random points near the spawn point, and
 * chase follows the player until chaseTime passes maxChaseTime. Back returns to the spawn point
 * and then resumes patrol. Attack fires one arrow and then switches to chase. Contact with a
 * "PlayerWeapon" object destroys the enemy over the network.
 */
using Photon.Pun;
using UnityEngine;
using Random = UnityEngine.Random;

public class Enemy2 : MonoBehaviour
{
    readonly System.Random _random = new System.Random();

    public string nametag = "Monster";

    public GameObject arrowPrefab;
    private PhotonView PV;
    private bool patrol = true;
    private bool chase = false;
    private bool attack = false;
    private bool back = false;
    public float arrowForce = 20f;
    public float speed;
    public float attackRange;

    public float maxChaseTime;
    public float chaseRange;
    public int experienceGiven = 10;
    Transform target;
    float chaseTime = 0f;
    float waitTime = 101f;

    Vector3 startingPosition;
    Vector3 patrolPoint;
    float patrolX;
    float patrolY;
    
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
        GameObject player = GameObject.FindGameObjectWithTag("Player");
        if (player == null) return;
        // The flags are checked in order, so a state method that changes them affects the later
        // checks in the same frame. For example, Chase setting back makes GoBack run right after
        // it.
        if (patrol) Patrol();
        if (chase) Chase();
        if (attack) Attack();
        if (back) GoBack();

        target = player.GetComponent<Transform>();
        
        // Entering the chase needs chaseTime below maxChaseTime. This counter is also advanced
        // while patrolling.
        if (Vector3.Distance(transform.position, target.position) < chaseRange && chaseTime < maxChaseTime)
        {
            chase = true;
            patrol = false;
        }

        if (Vector3.Distance(transform.position, target.position) < attackRange && !attack)
        {
            // Zeroing waitTime makes Attack fire on its first call.
            waitTime = 0;
            attack = true;
            chase = false;
            patrol = false;
        }
    }

    public void Chase()
    {
        transform.position = Vector3.MoveTowards(transform.position, target.position, speed * Time.deltaTime);
        chaseTime++;
        if (chaseTime > maxChaseTime)
        {
            chase = false;
            back = true;
        }
    }

    public void GoBack()
    {
        chase = false;
        transform.position = Vector3.MoveTowards(transform.position, startingPosition, speed * Time.deltaTime);
        // The exact comparison works because Vector3.MoveTowards returns the target itself once it
        // is within one step.
        if (transform.position == startingPosition)
        {
            back = false;
            patrol = true;
            chaseTime = 0;
        }
    }

    public void Patrol()
    {
        // waitTime starts at 101, so the first Patrol call picks a point at once. The integer
        // overload of Random.Range excludes its upper bound, so each offset is -2, -1, 0 or 1.
        if (waitTime > 100)
        {
            patrolX = Random.Range(-2, 2);
            patrolY = Random.Range(-2, 2);
            patrolPoint = new Vector3(startingPosition.x + patrolX, startingPosition.y + patrolY, startingPosition.z);
            waitTime = 0;
            chaseTime = 0;
        }
        else
        {
            chaseTime++;
            transform.position = Vector3.MoveTowards(transform.position, patrolPoint, speed * Time.deltaTime);
        }

        
        // waitTime grows only while the enemy stands on the patrol point. After it passes 100, a
        // new point is chosen.
        if (transform.position == patrolPoint) waitTime++;
        
        // If a point is not reached within 200 moving frames, waitTime is forced to 200 so that
        // the next call picks a new point.
        if (chaseTime > 200) waitTime = 200;
    }

    public void Attack()
    {
        // The arrow is fired only on the frame where waitTime is 0. The chase resumes once
        // waitTime passes 20, which is 21 calls later.
        if (waitTime == 0)
        {
            GameObject arrow = Instantiate(arrowPrefab, transform.position, Quaternion.identity);
            Rigidbody2D rb = arrow.GetComponent<Rigidbody2D>();
            rb.transform.LookAt(target);
            rb.AddForce(((Vector2)(target.position - transform.position)).normalized * arrowForce, ForceMode2D.Impulse);
        }

        waitTime++;
        if (waitTime > 20)
        {
            attack = false;
            chase = true;
        }
    }

    [PunRPC]
    void OnCollisionEnter2D(Collision2D collision)
    {
        if (collision.gameObject.tag == "PlayerWeapon")
        {
            // Any contact with a "PlayerWeapon"-tagged object removes this enemy from every client
            // through PhotonNetwork.Destroy.
            PhotonNetwork.Destroy(gameObject);
        }
    }



}
