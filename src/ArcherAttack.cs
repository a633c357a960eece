/*
 * Drives a networked archer's bow for the locally owned player only. Each frame it moves the
 * StartPoint child around a half-unit circle by the mouse angle. Pressing Fire1 sets the weapon
 * animator's Attack flag. Once the animator reports BowReady and the button is no longer held,
 * Shoot spawns a networked arrow and pushes it along firePoint's up direction. Releasing early,
 * before BowReady, clears Attack instead.
 */
using System.Linq;
using Photon.Pun;
using UnityEngine;
using UnityEngine.EventSystems;

public class ArcherAttack : MonoBehaviour
{
    public float arrowForce = 20f;
    private float time = 0f;

    public MouseTracking myPlayer;
    public Transform firePoint;
    public GameObject arrowPrefab;
    public GameObject weaponPrefab;

    public PhotonView PV;
    private PlayerStats playerStats;
    private Animator animatorWeapon;

    // Start is called before the first frame update
    void Start()
    {
        PV = GetComponent<PhotonView>();
        if (PV.IsMine)
        {
            myPlayer = gameObject.GetComponentInChildren<Transform>().GetComponentInChildren<MouseTracking>();
            // Includes inactive children and picks the first Animator whose object does not share
            // this object's parent.
            animatorWeapon = GetComponentsInChildren<Animator>(true).FirstOrDefault(x => x.gameObject.transform.parent != transform.parent);
        }

        playerStats = GetComponentInParent<PlayerStats>();
    }

    // Update is called once per frame
    void Update()
    {
        if (PV.IsMine)
        {
            Transform startPoint = transform.Find("StartPoint");
            float angleRot = myPlayer.angle;
            // Example: an angle of 90 gives a sine of about 1 and a cosine of about 0, so the
            // position is (-0.5, 0.3).
            startPoint
                .localPosition = new Vector2(-Mathf.Sin(angleRot / 57.3f) * .5f, .3f + Mathf.Cos(angleRot / 57.3f) * .5f);

            time += 1f;
            if (Input.GetButtonDown("Fire1") && !playerStats.IsDead && !EventSystem.current.IsPointerOverGameObject())
            {
                animatorWeapon.SetBool("Attack", true);
                SpawnWeapon();
            }

            // Fires on any frame where the bow is ready and Fire1 is up; Shoot clears BowReady, so
            // one draw yields one arrow.
            if (animatorWeapon.GetBool("BowReady") && !Input.GetButton("Fire1") && !playerStats.IsDead &&
                !EventSystem.current.IsPointerOverGameObject())
            {
                Shoot();
                time = 0f;
            }
            else if (Input.GetButtonUp("Fire1") && !animatorWeapon.GetBool("BowReady") && !playerStats.IsDead &&
                     !EventSystem.current.IsPointerOverGameObject())
            {
                animatorWeapon.SetBool("Attack", false);
            }
        }
    }

    public int CalculateDamage()
    {
        // Re-reads PlayerStats from the direct parent; with dexterity 4, damage is 20.
        playerStats = gameObject.transform.parent.gameObject.GetComponent<PlayerStats>();
        return playerStats.dexterity * 5;
    }

    public GameObject Shoot()
    {
        if (this.PV.IsMine)
        {
            animatorWeapon.SetBool("BowReady", false);
            GameObject arrow = PhotonNetwork.Instantiate(arrowPrefab.name, firePoint.position, firePoint.rotation, 0);
            arrow.GetComponent<Bullet>().damage = CalculateDamage();
            Rigidbody2D rb = arrow.GetComponent<Rigidbody2D>();
            rb.AddForce(firePoint.up * arrowForce, ForceMode2D.Impulse);
            return arrow;
        } else return null;
    }
    
    public GameObject Shoot(Quaternion rotationMod)
    {
        if (this.PV.IsMine)
        {
            // The modifier is multiplied into firePoint's own rotation, so it carries over into
            // later shots, and BowReady is left untouched.
            firePoint.rotation *= rotationMod; 
            GameObject arrow = PhotonNetwork.Instantiate(arrowPrefab.name, firePoint.position, firePoint.rotation, 0);
            arrow.GetComponent<Bullet>().damage = CalculateDamage();
            Rigidbody2D rb = arrow.GetComponent<Rigidbody2D>();
            rb.AddForce(firePoint.up * arrowForce, ForceMode2D.Impulse);
            return arrow;
        } else return null;
    }

    private void SpawnWeapon()
    {
        time = 0f;
    }
}
