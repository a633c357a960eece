/*
 * Turns a Rigidbody2D to face the mouse cursor from the player's position.
 */
using UnityEngine;
using Photon.Pun;

public class MouseTracking : MonoBehaviourPun
{
	public float angle;

	public Camera cam;
	Vector3 mousePos;

	public Rigidbody2D rb;

	Transform player;
	public PhotonView PV;


	private void Start()
	{
		PV = GetComponent<PhotonView>();
	}

	// Update is called once per frame
	void Update()
	{
		cam = GameObject.FindGameObjectWithTag("MainCamera").GetComponent<Camera>();
		player = GetComponentInParent<PlayerStats>().transform;

		mousePos = cam.ScreenToWorldPoint(Input.mousePosition);
	}

	void FixedUpdate()
	{
		Vector3 lookDir = mousePos - player.position;
		if (PV.IsMine)
		angle = Mathf.Atan2(lookDir.y, lookDir.x) * Mathf.Rad2Deg - 90f;

		rb.rotation = angle;

	}
}
