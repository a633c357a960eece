/*
 * On Start, moves the object onto its parent's position and keeps it under that parent.
 */
using UnityEngine;

public class SetSameTransformAsParent : MonoBehaviour
{
    void Start()
    {
        gameObject.transform.position = transform.parent.position;
        gameObject.transform.SetParent(transform.parent);
    }
}
