/*
 * Gives Rigidbody2D, which lacks Unity's 3D AddExplosionForce, explosion-style push methods: the
 * force acts along the line from the explosion point to the body and shrinks linearly with
 * distance.
 */
using UnityEngine;

public static class Rigidbody2DExtension
{
    public static void AddExplosionForce(this Rigidbody2D body, float explosionForce, Vector3 explosionPosition, float explosionRadius)
    {
        var dir = (body.transform.position - explosionPosition);
        // Distance 2 with radius 5 gives 0.6; past the radius the factor turns negative and the
        // force points toward the explosion point, and a body at the point itself gets no force
        // because the normalized zero vector stays zero.
        float wearoff = 1 - (dir.magnitude / explosionRadius);
        body.AddForce(dir.normalized * explosionForce * wearoff);
    }

    public static void AddExplosionForce(this Rigidbody2D body, float explosionForce, Vector3 explosionPosition, float explosionRadius, float upliftModifier)
    {
        var dir = (body.transform.position - explosionPosition);
        float wearoff = 1 - (dir.magnitude / explosionRadius);
        Vector3 baseForce = dir.normalized * explosionForce * wearoff;
        body.AddForce(baseForce);

        // The uplift factor ignores distance: modifier 1 with radius 5 gives 0.8, so an
        // explosionForce of 100 adds 80 upward.
        float upliftWearoff = 1 - upliftModifier / explosionRadius;
        Vector3 upliftForce = Vector2.up * explosionForce * upliftWearoff;
        body.AddForce(upliftForce);
    }
}
