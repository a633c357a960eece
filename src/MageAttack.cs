/*
 * Lets the owning client charge a shot by holding Fire1 and fire it on release. While the button
 * is held, channelState climbs from 1 to 4 over Update frames and the MageBall sprite changes with
 * it. On release, the ball prefab for that state is spawned through Photon, pushed along firePoint
 * and given its damage. Each frame it also places a StartPoint child on a half-unit circle around
 * the aim angle read from MageBall.
 */
using UnityEngine;

using UnityEngine.EventSystems;

using Photon.Pun;

public class MageAttack : MonoBehaviour
{
    private MageBall myPlayer;

    public Transform firePoint;
    public int channelState = 0;
    public float arrowForce = 15f;
    private bool channeling = false;
    private bool justShot = false;
    public GameObject ball1;
    public GameObject ball2;
    public GameObject ball3;
    public GameObject ball4;

    public bool usingAbility = false;

    /// <summary>
    /// Prefab names indexed by charge level minus one. PhotonNetwork.Instantiate loads prefabs by
    /// name, so each ball object's name must match a networked prefab.
    /// </summary>
    private string[] ballNames = new string[4];
    private GameObject arrow;

    private PlayerStats playerStats;


    private float time;
    public PhotonView PV;
    void Start()
    {
        PV = GetComponent<PhotonView>();
        ballNames[0] = ball1.name;
        ballNames[1] = ball2.name;
        ballNames[2] = ball3.name;
        ballNames[3] = ball4.name;
        playerStats = GetComponentInParent<PlayerStats>();
        
        if (PV.IsMine)
        {
            // Only the owner looks up its MageBall, and Update reads it only under the same IsMine
            // check.
            myPlayer = gameObject.GetComponentInChildren<Transform>().GetComponentInChildren<MageBall>();
        }
    }
    // Update is called once per frame
    void Update()
    {
        
        if (PV.IsMine)
        {
            Transform startPoint = transform.Find("StartPoint");
            float angle = myPlayer.angle;
            // Dividing by 57.3 turns MageBall's degree angle into radians. An angle of 0 puts
            // StartPoint at (0, 0.8); an angle of 90 puts it at (-0.5, 0.3).
            startPoint.localPosition = new Vector2(-Mathf.Sin(angle / 57.3f)*0.5f, 0.3f + Mathf.Cos(angle / 57.3f)*0.5f);


        if (!usingAbility)
        {
            // This counts Update calls, not seconds. A press held for 45 frames passes 30 but not
            // 60, so channelState ends at 2.
            time += 1;
            if (Input.GetButtonDown("Fire1") && !EventSystem.current.IsPointerOverGameObject())
            {
                time = 0;
                
                channeling = true;
                channelState = 1;
                myPlayer.spriteRenderer.sprite = myPlayer.sprite1;

            }
            if (channeling && time > 30)
            {
                channelState = 2;
                myPlayer.spriteRenderer.sprite = myPlayer.sprite2;
            }
            if (channeling && time > 60)
            {
                channelState = 3;
                myPlayer.spriteRenderer.sprite = myPlayer.sprite3;
            }
            if (channeling && time > 90)
            {
                channelState = 4;
                myPlayer.spriteRenderer.sprite = myPlayer.sprite4;

            }
            if (Input.GetButtonUp("Fire1") && !EventSystem.current.IsPointerOverGameObject())
            {
                // Shoot must run before channelState is reset, because it picks the prefab from
                // the current state. A release over UI is ignored, so the charge keeps growing.
                Shoot();
                channelState = 0;
                channeling = false;
                time = 0f;
            }
        }
        }
    }
    void SpawnWeapon()
    {

    }
    void Shoot()
    {
        
        if (PV.IsMine && !playerStats.IsDead)
        {
            // States 1 to 4 map to ballNames[0] through ballNames[3]; state 0 spawns nothing.
            if (channelState > 0 && channelState < 5)
            {
                arrow = PhotonNetwork.Instantiate(ballNames[channelState - 1], firePoint.position, firePoint.rotation);
                Animator animator = arrow.GetComponent<Animator>();
                animator.SetInteger("BulletValue", 3);
                Rigidbody2D rb = arrow.GetComponent<Rigidbody2D>();
                rb.AddForce(firePoint.up * arrowForce, ForceMode2D.Impulse);
                justShot = true;
            }
            if (justShot)
                try  {
                    arrow.GetComponent<Bullet>().damage = 5;
                    justShot = false;
                }
                catch {}
        }
    }
}
