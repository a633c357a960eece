/*
 * Runs a simpler pathfinding enemy that chases the first "Player"-tagged object found. It
 * refreshes a Seeker path to that target every half second and pushes along the waypoints in
 * FixedUpdate. Inside attackRange it fires a local arrow whenever its shot timer has run down.
 * OnPathComplete swaps in each finished path and restarts at waypoint 0. FixedUpdate then consumes
 * the path one waypoint at a time.
 */
using Pathfinding;
using Photon.Pun;
using UnityEngine;
using Random = UnityEngine.Random;

public class Enemy : MonoBehaviour
{
    readonly System.Random _random = new System.Random();

    public string nametag = "Monster";

    
    private PhotonView PV;

    public GameObject arrowPrefab;
    public Transform target;
    
    public float speed = 200f;
    public float attackRange;
    public float attackForce = 10f;
    public float maxChaseTime;
    public float chaseRange;
    public float nextWaypointDistance = 3f;
    public Animator animator;
    
    Vector3 startingPosition;
    Vector3 patrolPoint;
    Path path;
    int currentWaypoint = 0;
    bool reachedEndOfPath = false;
    Seeker seeker;
    Rigidbody2D body;
    private bool patrol = true;
    private bool chase = false;
    private bool attack = false;
    private bool back = false;
    float chaseTime = 0f;
    float waitTime = 101f;
    float patrolX;
    float patrolY;
    float timeBtwShoots;
    public float startTimeBtwShoots;
    
    // Start is called before the first frame update
    void Start()
    {
        if (PhotonNetwork.IsMasterClient) GetComponent<PhotonTransformView>().m_UseLocal = true;
        PV = GetComponent<PhotonView>();
        // The spawn point is kept as a plain position.
        startingPosition = transform.position;
        seeker = GetComponent<Seeker>();
        body = GetComponent<Rigidbody2D>();
        timeBtwShoots = startTimeBtwShoots;
        InvokeRepeating("UpdatePath", 0f, 0.5f);
    }


    void UpdatePath()
    {
        if (seeker.IsDone())
            seeker.StartPath(body.position, target.position, OnPathComplete);
    }


    void FixedUpdate()
    {

        // FindGameObjectWithTag returns a single object, so with several players the target is
        // whichever one Unity finds first, not the nearest.
        GameObject player = GameObject.FindGameObjectWithTag("Player");
        if (player == null) return;
        target = player.GetComponent<Transform>();
       
        if (path == null)
        {
            return;
        }
       
        // Once the path is used up, the step returns here, so no movement or shooting happens
        // until the next path arrives.
        if (currentWaypoint >= path.vectorPath.Count)
        {
            reachedEndOfPath = true;
            return;
        }
        else
        {
            reachedEndOfPath = false;
        }
        
        Vector2 direction = ((Vector2) path.vectorPath[currentWaypoint] - body.position).normalized;
        Vector2 force = direction * speed * Time.deltaTime;
        
        // The checks run in order, and later ones win. A diagonal direction of (0.7, 0.7) first
        // sets 4, then 2, so vertical facing takes priority over horizontal.
        if (direction.x >= .5) animator.SetInteger("Direction", 4);
        if (direction.x <= -.5) animator.SetInteger("Direction", 3);
        if (direction.y >= .5)  animator.SetInteger("Direction", 2);
        if (direction.y <= -.5)  animator.SetInteger("Direction", 1);

        body.AddForce(force);
        float distance = Vector2.Distance(body.position, path.vectorPath[currentWaypoint]);
        if (distance < nextWaypointDistance)
        {
            currentWaypoint++;
        }

        // The shot timer counts down only while the target is in range, and out of range it holds
        // its value. With startTimeBtwShoots 1 and a 0.02 s step, a shot comes about every 50
        // steps.
        if (Vector3.Distance(transform.position, target.position) < attackRange)
        {
                
                if ( timeBtwShoots <= 0)
                {
                    animator.SetBool("Attacking", true);
                    // Plain Instantiate creates the arrow only on this client. It is not a
                    // networked object.
                    GameObject arrow = Instantiate(arrowPrefab, transform.position, transform.rotation);
                    Rigidbody2D rb = arrow.GetComponent<Rigidbody2D>();
                    // The arrow is pushed along the current path direction, not along a straight
                    // line to the target.
                    rb.AddForce(direction * attackForce, ForceMode2D.Impulse);
                    timeBtwShoots = startTimeBtwShoots;
                }
                else
                {
                    animator.SetBool("Attacking", false);
                    timeBtwShoots -= Time.deltaTime;
                }
        }
    }

    void OnPathComplete(Path p)
    {
        if (!p.error)
        {
            path = p;
            currentWaypoint = 0;
        }
    }
    
    void OnCollisionEnter2D(Collision2D collision)
    {
        if (collision.gameObject.tag == "PlayerWeapon")
        {
        }
    }



}
