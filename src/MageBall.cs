/*
 * Aims a mage's body at the mouse. Each frame it converts the cursor to world space through the
 * main camera, and each physics step the owner turns that into an angle that sets rb.rotation.
 */
using UnityEngine;

using Photon.Pun;

using Photon.Realtime;


public class MageBall : MonoBehaviourPun
{
    public Camera cam;
    private Vector3 mousePos;

    public Rigidbody2D rb;
    private Transform player;
    public float angle;
    private bool channeling = false;
    private float time;

    public SpriteRenderer spriteRenderer;
    public Sprite sprite1;
    public Sprite sprite2;
    public Sprite sprite3;
    public Sprite sprite4;

    public PhotonView PV;


    // Start is called before the first frame update
    void Start()
    {
        PV = GetComponent<PhotonView>();
    }

    // Update is called once per frame
    void Update()
    {
        cam = GameObject.FindGameObjectWithTag("MainCamera").GetComponent<Camera>();
        player = GameObject.FindGameObjectWithTag("Player").GetComponent<Transform>();
        mousePos = cam.ScreenToWorldPoint(Input.mousePosition);
    }


    void FixedUpdate()
    {
        Vector3 lookDir = mousePos - transform.position;
        if (PV.IsMine)
            angle = Mathf.Atan2(lookDir.y, lookDir.x) * Mathf.Rad2Deg - 90f;
        rb.rotation = angle;
        time += 1;
    }
}
