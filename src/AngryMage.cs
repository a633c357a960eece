/*
 * Drives a networked ranged enemy that, on every physics step, finds the nearest "Player"-tagged
 * object, walks toward it or back to its spawn marker along A* paths, and shoots a networked arrow
 * when the target is within attackRange. Start records the spawn marker and starts UpdatePath,
 * which asks the Seeker for a route to walkingTarget every half second. OnPathComplete stores that
 * route and resets currentWaypoint, and FixedUpdate pushes the body toward the current waypoint
 * with AddForce. The attack flag is set only on the master client and cleared by the StartAtacking
 * coroutine. While it is set, no new shot starts and the chase branch is not taken. While a player
 * touches the enemy, its body is kinematic.
 */
using System.Collections;
using Pathfinding;
using Photon.Pun;
using UnityEngine;

public class AngryMage : MonoBehaviour
{
    readonly System.Random _random = new System.Random();

    public string nametag = "Monster";

    
    private PhotonView PV;

    public GameObject arrowPrefab;
    public Transform target;
    /// <summary>
    /// These three arrays are parallel: index i in targets, targetsTransform and targetsDistance
    /// refers to the same player, and only the first targets.Length entries are refreshed on each
    /// step.
    /// </summary>
    GameObject[] targets =  new GameObject[99];
    Transform[] targetsTransform = new Transform[99];
    float[] targetsDistance = new float[99];
    public Transform shotingTarget;
    public Transform walkingTarget;
    int nearestIndex;
    
    public float speed = 200f;
    public float attackRange;
    public float attackForce = 10f;
    public float maxChaseTime;
    public float chaseRange;
    public float nextWaypointDistance = 3f;
    public Animator animator;
    EnemyStats enemyStats;
    Transform startingPosition;
    Transform patrolPoint;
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
        // Only the master client changes this PhotonTransformView setting; other clients keep its
        // default.
        if (PhotonNetwork.IsMasterClient) GetComponent<PhotonTransformView>().m_UseLocal = true;
        PV = GetComponent<PhotonView>();
        // The spawn point is kept as a new empty GameObject so that walkingTarget, which is a
        // Transform, can point at it when the enemy heads home.
        startingPosition = new GameObject(name + " start").transform;
        startingPosition.position = transform.position;
        seeker = GetComponent<Seeker>();
        body = GetComponent<Rigidbody2D>();
        timeBtwShoots = startTimeBtwShoots;
        // The first path request is made at once, and a new one every 0.5 seconds after that.
        InvokeRepeating("UpdatePath", 0f, 0.5f);
    }

    void UpdatePath()
    {
        // A new request is made only when the previous one has finished, so at most one search
        // runs at a time.
        if (seeker.IsDone())
            seeker.StartPath(body.position, walkingTarget.position, OnPathComplete);
    }
    
    


    void FixedUpdate()
    {
      
        enemyStats = gameObject.GetComponent<EnemyStats>();
       if (!enemyStats.IsDead)
        {
            targets = GameObject.FindGameObjectsWithTag("Player");
            // With no players present the method returns here, before the death check at the end,
            // so the "death" flag is not set on such steps.
            if (targets.Length == 0) return;
            for (int i = 0; i < targets.Length; i++)
            {
                targetsTransform[i] = targets[i].GetComponent<Transform>();
                targetsDistance[i] = Vector2.Distance(body.position, targetsTransform[i].position);
            }

           

            // This is a linear search for the minimum, and ties keep the lower index: distances 8,
            // 3, 3 give nearestIndex 1.
            nearestIndex = 0;
            if (targets.Length > 1)
            {
                for (int i = 1; i < targets.Length; i++)
                {
                    if (targetsDistance[i] < targetsDistance[nearestIndex])
                    {
                        nearestIndex = i;
                    }
                }

           
            }
            target = targetsTransform[nearestIndex];
            // The chase radius is fixed at 15 units. A player 12 units away with no attack running
            // becomes the walking target; at 20 units, or while attacking, the enemy heads back to
            // its spawn marker.
            if (targetsDistance[nearestIndex] < 15 && !attack)
            {
            walkingTarget = target;
            }
            else
            {
                walkingTarget = startingPosition;
            }
            shotingTarget = target;
            if (path == null)
            {
                return;
            }

            // Once every waypoint is used up, the step ends here, before the range check. No new
            // attack can start until OnPathComplete delivers a fresh path.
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
            // In FixedUpdate, Time.deltaTime is the fixed step. With speed 200 and a step of 0.02
            // the force is 4.
            Vector2 force = direction * speed * Time.deltaTime;

            
            
            
              
                // Only horizontal facing is set: 2 for right and 1 for left. When |x| is below 0.5
                // the previous value stays.
                if (direction.x >= 0.5) animator.SetInteger("Direction", 2);
                if (direction.x <= -0.5) animator.SetInteger("Direction", 1);

                // The enemy is pushed unless it is inside a 0.1-unit box around walkingTarget.
                // Inside the box, velocity is zeroed and Direction is set to 0, which is idle.
                if (body.position.x < walkingTarget.position.x - .1 || body.position.y < walkingTarget.position.y - .1 || body.position.x > walkingTarget.position.x + .1 || body.position.y > walkingTarget.position.y + .1)
                {
                    body.AddForce(force);
                }
                else
                {
                    body.velocity = new Vector2(0,0);
                    animator.SetInteger("Direction", 0);
                }
                float distance = Vector2.Distance(body.position, path.vectorPath[currentWaypoint]);
                // The enemy moves on to the next waypoint once it is within nextWaypointDistance
                // of the current one, 3 units by default.
                if (distance < nextWaypointDistance)
                {
                    currentWaypoint++;
                }

                if (Vector3.Distance(transform.position, shotingTarget.position) < attackRange)
                {
                    // Pointing walkingTarget at the enemy itself makes the next UpdatePath request
                    // a path to its own position, so it holds still while in range.
                    walkingTarget = body.transform;
                    // The attack flag stops overlapping coroutines, and only the master client
                    // starts them, so each shot is spawned once across the network.
                    if (!attack && PhotonNetwork.IsMasterClient)
                    {
                        attack = true;
                        // The argument is the cooldown in seconds that follows the shot before
                        // attack is cleared.
                        StartCoroutine(StartAtacking(1));    
                    }
                    
                }

            
        }
      

        // This is reached when the enemy is dead, because the living branch above is skipped. The
        // animation flag is set again on every step after death.
        if (enemyStats.IsDead)
        {
            animator.SetBool("death", true);
        }
     
    }

    /// <summary>
    /// The coroutine waits 0.1 s, aims at shotingTarget's position at that moment, spawns one
    /// arrow, then waits the given seconds and clears attack so another shot can start.
    /// </summary>
    IEnumerator StartAtacking(float seconds = 1)
    {
        yield return new WaitForSeconds(0.1f);
        Vector3 lookDir = shotingTarget.position - (Vector3) body.position;
        // Subtracting 90 degrees turns the sprite's local up axis toward the target. A target
        // directly to the right gives Atan2 0, so the angle is -90 and up rotates to +x.
        float angle = Mathf.Atan2(lookDir.y, lookDir.x) * Mathf.Rad2Deg - 90;
        Quaternion rotation = Quaternion.Euler(0,0,angle);
        // PhotonNetwork.Instantiate loads the prefab by its Resources path, so the arrow appears
        // on every client.
        var arrow = PhotonNetwork.Instantiate(System.IO.Path.Combine("PhotonPrefabs", "Weapons", "EnemyArrow"), this.transform.position, rotation, 0);
        Rigidbody2D rb = arrow.GetComponent<Rigidbody2D>();
        // The impulse is a unit vector toward the target scaled by attackForce, 10 by default.
        rb.AddForce(((Vector2)shotingTarget.position - body.position).normalized * attackForce, ForceMode2D.Impulse);
        timeBtwShoots = startTimeBtwShoots;
        yield return new WaitForSeconds(seconds);
        attack = false;
    }
    
    /// <summary>
    /// A path with an error is dropped, and the previous path and waypoint index stay in use.
    /// </summary>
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
        if (collision.gameObject.tag == "Player")
        {
            // While a player touches it, the body becomes kinematic, so collisions no longer push
            // it. Leaving contact makes it dynamic again.
            body.bodyType = RigidbodyType2D.Kinematic;
        }
    }
    
    void OnCollisionExit2D(Collision2D collision)
    {
        if (collision.gameObject.tag == "Player")
        {
            body.bodyType = RigidbodyType2D.Dynamic;
        }
    }
}
