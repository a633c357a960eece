/*
 * Moves the locally owned player's Rigidbody2D from raw axis input and drives its Animator's
 * direction, speed and facing parameters. Start parents the main camera to the owned avatar. Until
 * a child Animator has been found, each Update searches for one. Movement runs only after that,
 * only on the owning client, and only while the player is alive, the in-game menu is off and
 * canMove is set.
 */
using System.Linq;
using UnityEngine;
using Photon.Pun;

public class PlayerMovement : MonoBehaviour
{
    public float movementSpeed = 5f;
    public Animator animator;
    /// <summary>
    /// Set once Update finds the child Animator. Input is ignored until then.
    /// </summary>
    private bool animatorSet = false;
    public PhotonView PV;
    public Rigidbody2D myCC;
    public Vector2 movement;
    public bool walking = false;
    public bool canMove = false;

    public ParticleSystem dust;

    PlayerStats playerStats;
    void Start()
    {
        PV = GetComponent<PhotonView>();
        myCC = GetComponent<Rigidbody2D>();

        canMove = true;

        if (PV.IsMine)
        {
            GameObject.Find("Main Camera").gameObject.transform.parent = this.transform;
            GameObject.Find("Main Camera").gameObject.transform.position = new Vector3(myCC.position.x, myCC.position.y, -10f);
        }
    }

    // Update is called once per frame
    void Update()
    {
        // Looked up every frame. A dead player neither moves nor searches for an Animator.
        playerStats = gameObject.GetComponent<PlayerStats>();
        if (playerStats.IsDead == false)
        {
            if (PV.IsMine && animatorSet == true)
            {
                if (GameObject.Find("MenuCanvas").GetComponent<PauseMenu>().inGameMenuIsOn == false && canMove == true)
                {
                    movement.x = Input.GetAxisRaw("Horizontal");
                    movement.y = Input.GetAxisRaw("Vertical");
                    // walking stays true after the last input frame, so one more call runs with
                    // zero input. That call sets Speed to 0 and clears walking.
                    if (movement.x != 0 || movement.y != 0 || walking != false)
                    {
                        BasicMovement();
                    }
                }
            }
            else
            {
                // Takes the first Animator, inactive ones included, whose parent differs from this
                // object's parent. This skips an Animator on this object itself.
                Animator myAnim = GetComponentsInChildren<Animator>(true).FirstOrDefault(x => x.gameObject.transform.parent != this.transform.parent);
                if (myAnim != null)
                {
                    animator = myAnim;
                    animatorSet = true;
                }
            }
        }
    }


    void BasicMovement()
    {
        // Reads last frame's animator values, so the 0.66 factor takes effect one step after a
        // diagonal starts.
        if (animator.GetFloat("Vertical") != 0 && animator.GetFloat("Horizontal") != 0)
        {
            myCC.MovePosition(myCC.position + movement * movementSpeed * 0.66f * Time.fixedDeltaTime);
        }
        else
            myCC.MovePosition(myCC.position + movement * movementSpeed * Time.fixedDeltaTime);

        animator.SetFloat("Horizontal", movement.x);
        animator.SetFloat("Vertical", movement.y);
        animator.SetFloat("Speed", movement.sqrMagnitude);
        // Facing codes: up gives 2, down 0, right 3, left 1. Vertical input wins when both axes
        // are held.
        if (animator.GetFloat("Vertical") == 1)
        {
            CreateDust();
            animator.SetFloat("Facing", 2);
        }
        else if (animator.GetFloat("Vertical") == -1)
        {
            CreateDust();
            animator.SetFloat("Facing", 0);
        }
        else if (animator.GetFloat("Horizontal") == 1)
        {
            CreateDust();
            animator.SetFloat("Facing", 3);
        }
        else if (animator.GetFloat("Horizontal") == -1)
        {
            CreateDust();
            animator.SetFloat("Facing", 1);
        }

        animator.SetFloat("PlayerSpeed", movementSpeed);

        // walking ends true while there is input and false once both axes read 0.
        walking = true;
        if (movement.x == 0 && movement.y == 0)
        {
            walking = false;
        }

    }

    private void CreateDust()
    {
        dust.Play();
    }

}
