/*
 * Drives a networked melee monster with four facing directions. Each physics step it targets the
 * nearest Player-tagged object, chases it under 15 units, otherwise returns to its spawn anchor,
 * and moves by force along an A* path that UpdatePath re-requests every half second. Within
 * attackRange, the master client runs StartAtacking, which spawns an AttackSmoke effect toward the
 * target and resets the attack animator flags after a second. AttackOnCd sets OnCd, and
 * StartAtacking clears it again.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Pathfinding;
using Photon.Pun;
using Photon.Realtime;
using System.IO;
public class Spider : MonoBehaviour
{
    readonly System.Random _random = new System.Random();
    public string nametag = "Monster";
    private PhotonView PV;
    public GameObject arrowPrefab;
    public Transform target;
    public Transform shotingTarget;
    public Transform walkingTarget;
    /// <summary>
    /// Room for 99 Player-tagged objects; each step uses only the first targets.Length slots.
    /// </summary>
    private GameObject[] targets = new GameObject[99];
    private Transform[] targetsTransform = new Transform[99];
    private float[] targetsDistance = new float[99];
    private int nearestIndex;
    public float speed = 200f;
    public float attackForce = 10f;
    public float nextWaypointDistance = 3f;

    public float attackRange;
    public float maxChaseTime;
    public float chaseRange;

    public Animator animator;
    EnemyStats enemyStats;

    Pathfinding.Path path;
    int currentWaypoint = 0;
    bool reachedEndOfPath = false;

    Transform startingPosition;
    Transform patrolPoint;

    bool patrol = true;
    bool chase = false;
    bool attack = false;
    bool back = false;

    float chaseTime = 0;
    float waitTime = 101;

    Seeker seeker;
    Rigidbody2D body;

    float patrolX;
    float patrolY;

    float timeBtwShoots;
    public float startTimeBtwShoots;

    void Start()
    {
        if (PhotonNetwork.IsMasterClient)
        {
            GetComponent<PhotonTransformView>().m_UseLocal = true;
        }
        PV = GetComponent<PhotonView>();
        // The spawn point is kept as its own object so the spider can walk back to it after losing
        // its target or while attacking.
        startingPosition = new GameObject(name + " start").transform;
        startingPosition.position = transform.position;


        seeker = GetComponent<Seeker>();
        body = GetComponent<Rigidbody2D>();

        timeBtwShoots = startTimeBtwShoots;
        InvokeRepeating("UpdatePath", 0f, .5f);
        
    }
    void UpdatePath()
    {
        // A new search starts only when the previous one is done, so requests never overlap.
        if (seeker.IsDone())
            seeker.StartPath(body.position, walkingTarget.position, OnPathComplete);
    }

    void FixedUpdate()
    {
        enemyStats = gameObject.GetComponent<EnemyStats>();

        if (enemyStats.IsDead == false)
        {
            targets = GameObject.FindGameObjectsWithTag("Player");
            if (targets.Length == 0) return;

            for (int i = 0; i < targets.Length; i++)
            {
                targetsTransform[i] = targets[i].GetComponent<Transform>();
                // Distances are measured from the rigidbody position and fill the same slot index
                // as the target.
                targetsDistance[i] = Vector2.Distance(body.position, targetsTransform[i].position);
            }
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

            // The nearest player under 15 units is chased unless an attack is running; in every
            // other case the goal is home.
            if (targetsDistance[nearestIndex] < 15 && attack != true) walkingTarget = target; else walkingTarget = startingPosition;
            shotingTarget = target;

            // With no path yet, the spider neither moves nor attacks.
            if (path == null)
            {
                return;
            }

            // After the last waypoint the step ends early, which also skips the attack-range check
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


            Vector2 dir = ((Vector2)path.vectorPath[currentWaypoint] - body.position).normalized;
            // In FixedUpdate Time.deltaTime returns the fixed step, so speed 200 with 0.02 s
            // yields a force of 4 per step.
            Vector2 force = dir * speed * Time.deltaTime;
            if (dir.x >= 0.5)
            {
                animator.SetInteger("Direction", 4);
                animator.SetInteger("LastDirection", 4);
            }
                
            if (dir.x <= -0.5)
            {
                animator.SetInteger("Direction", 3);
                animator.SetInteger("LastDirection", 3);
            }
               
            // Vertical checks come after horizontal ones and win. A dir of (0.6, -0.8) sets 4,
            // then 1, for both Direction and LastDirection. A dir with neither component at 0.5 or
            // more leaves both unchanged.
            if (dir.y >= 0.5)
            {
                animator.SetInteger("Direction", 2);
                animator.SetInteger("LastDirection", 2);
            }
               
            if (dir.y <= -0.5)
            {
                animator.SetInteger("Direction", 1);
                animator.SetInteger("LastDirection", 1);
            }
               

            // Force is applied until the spider is within 0.1 of walkingTarget on both axes; then
            // it halts and Direction becomes 0.
            if (body.position.x < walkingTarget.position.x - 0.1 || body.position.y < walkingTarget.position.y - 0.1 || body.position.y > walkingTarget.position.y + 0.1 || body.position.x > walkingTarget.position.x + 0.1)
            {
                body.AddForce(force);
            }
            else
            {
                body.velocity = new Vector2(0, 0);
                animator.SetInteger("Direction", 0);
            }


            float distance = Vector2.Distance(body.position, path.vectorPath[currentWaypoint]);
            if (distance < nextWaypointDistance)
            {
                currentWaypoint++;
            }

            if (Vector3.Distance(transform.position, shotingTarget.position) < attackRange)
            { walkingTarget = body.transform; 
                // Attacks start only on the master client. attack stays true for the whole
                // coroutine, so attacks never overlap.
                if (attack != true && PhotonNetwork.IsMasterClient)
                {
                    attack = true;
                    animator.SetBool("Attacking", true);
                    StartCoroutine(StartAtacking(1f));
                }
                
            }
        }
        if (enemyStats.IsDead)
        {
            animator.SetBool("death", true);
        }
    }
    IEnumerator StartAtacking(float seconds = 1f)
    {
        yield return new WaitForSeconds(0.1f);
        Vector3 lookDir = shotingTarget.position - (Vector3)body.position;
        // With no offset, the rotation's x axis faces the target; a target straight to the left
        // gives 180 degrees.
        float angle = Mathf.Atan2(lookDir.y, lookDir.x) * Mathf.Rad2Deg;
        Quaternion rotation = Quaternion.Euler(0, 0, angle);
        // Only LastDirection 1, set by a downward step here, moves the effect 0.2 left; 2, 3 and 4
        // move it 0.2 right. It is always raised 0.6.
        PhotonNetwork.Instantiate(System.IO.Path.Combine("PhotonPrefabs", "Abilities", "AttackSmoke"), transform.position + new Vector3(animator.GetInteger("LastDirection") == 1 ? -0.2f : 0.2f, 0.6f, 0), rotation, 0);
        timeBtwShoots = startTimeBtwShoots;
        yield return new WaitForSeconds(seconds);
        attack = false;
        animator.SetBool("Attacking", false);
        animator.SetBool("OnCd", false);
    }
    void OnPathComplete(Pathfinding.Path p)
    {
        if (!p.error)
        {
            // A failed search keeps the current path; a successful one restarts at its first
            // waypoint.
            path = p;
            currentWaypoint = 0;
        }
    }
    public void AttackOnCd()
    {
        animator.SetBool("OnCd", true);
    }
    void OnCollisionEnter2D(Collision2D collision)
    {
        if (collision.gameObject.tag == "Player")
        {
            // While touching a player the body is Static so it can't be pushed; leaving contact
            // makes it Dynamic again.
            body.bodyType = RigidbodyType2D.Static;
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
