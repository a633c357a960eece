/*
 * On each Fire1 press, spawns weaponPrefab at firePoint and then a local, non-networked arrow
 * pushed along firePoint.up.
 */
using UnityEngine;

public class PlayerAttack : MonoBehaviour
{
    public Transform firePoint;
    public GameObject arrowPrefab;
    public GameObject weaponPrefab;
    public float arrowForce = 20f;
    // Update is called once per frame
    void Update()
    {
        if (Input.GetButtonDown("Fire1"))
        {
            SpawnWeapon();
        }
    }
    void Shoot()
    {
        GameObject arrow = Instantiate(arrowPrefab, firePoint.position, firePoint.rotation);
        Rigidbody2D rb = arrow.GetComponent<Rigidbody2D>();
        // An impulse of arrowForce (20 by default) sets the launch speed at once, scaled by the
        // arrow's mass.
        rb.AddForce(firePoint.up * arrowForce, ForceMode2D.Impulse);
    }
    void SpawnWeapon()
    {
        Instantiate(weaponPrefab, firePoint.position, firePoint.rotation);
        Shoot();
    }
}
