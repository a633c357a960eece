/*
 * A projectile's damage, and how many more enemies it may pass through.
 */
using UnityEngine;

public class Bullet : MonoBehaviour
{
    public int damage;
    public int penetration;
}
