/*
 * Handles the owning player's sword. Every frame it moves a StartPoint child around the player
 * according to the MouseTracking angle. On Fire1, when the pointer is not over the UI and no
 * cooldown is running, it spawns a networked "SwordP" at firePoint and calls that sword's Attack.
 * It also blocks player movement, and the AttackCD coroutine restores movement and clears the
 * cooldown after 0.3 seconds.
 */
using Photon.Pun;
using UnityEngine;
using UnityEngine.EventSystems;

public class KnightAttack : MonoBehaviour
{
    public MouseTracking myPlayer;
    public Transform firePoint;
    public Rigidbody2D rb;
    
    public PhotonView PV;
    private float swingAngle = 0f;
    private float time = 0f;
    private GameObject weapon;

    private PlayerStats playerStats;
    private bool attack = false;
    private PlayerMovement playerMovement;


    // Start is called before the first frame update
    void Start()
    {
        PV = GetComponent<PhotonView>();
        if (PV.IsMine)
        {
            myPlayer = gameObject.GetComponentInChildren<Transform>().GetComponentInChildren<MouseTracking>();
            playerMovement = GetComponentInParent<PlayerMovement>(); 
        }

        playerStats = GetComponentInParent<PlayerStats>();
    }

    // Update is called once per frame
    void Update()
    {

        if (PV.IsMine && !playerStats.IsDead)
        {
            Transform startPoint = transform.Find("StartPoint");
            float angleRot = myPlayer.angle;
            // 57.3 approximates degrees per radian, so the point moves on a circle of radius 0.5
            // centred 0.3 above. An angle of 0 gives (0, 0.8), and 90 gives (-0.5, 0.3).
            startPoint
                .localPosition = new Vector2(-Mathf.Sin(angleRot / 57.3f) * .5f, .3f + Mathf.Cos(angleRot / 57.3f) * .5f);
            if (Input.GetButtonDown("Fire1") && !attack && !EventSystem.current.IsPointerOverGameObject())
            {
                // SpawnWeapon must run before Attack, because Attack reads the newly spawned
                // weapon's Sword.
                SpawnWeapon();
                Attack();
                playerMovement.canMove = false;
            }
        }
    }

    public GameObject SpawnWeapon()
    {
        if (this.PV.IsMine)
        {
            weapon = PhotonNetwork.Instantiate("SwordP", firePoint.position, firePoint.rotation, 0);
            // The sword is parented to this object's parent, so it moves with the player.
            weapon.transform.parent = this.gameObject.transform.parent;
            return weapon;
        } else return null;
    }

    private void Attack()
    {
        attack = true;
        // Passing .3 overrides the 0.5-second default. The attack flag blocks new swings until the
        // coroutine ends.
        StartCoroutine(AttackCD(.3f));

        weapon.GetComponentInChildren<Sword>().Attack();
    }

    System.Collections.IEnumerator AttackCD(float seconds = .5f)
    {
        yield return new WaitForSeconds(seconds);
        attack = false;
        playerMovement.canMove = true;
    }
}
