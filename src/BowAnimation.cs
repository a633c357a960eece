/*
 * Animation event handlers for a bow: a full draw sets BowReady to true and the shot clears
 * Attack.
 */
using UnityEngine;

public class BowAnimation : MonoBehaviour
{

    Animator animator;

    // Start is called before the first frame update
    void Start()
    {
        // The Animator must be on this same object.
        animator = GetComponent<Animator>();

    }

    // Called from the animation event on the bow back pull animation
    public void PulledArrowFully()
    {
        animator.SetBool("BowReady", true);
    }

    //Called when the bow fires the arrow (animation event)
    public void ArrowShot()
    {
        animator.SetBool("Attack", false);
    }

}
