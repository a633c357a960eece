/*
 * On Start, copies the object's own position onto itself and passes its own transform to
 * SetParent.
 */
using UnityEngine;

public class SetSameTransformAsParent : MonoBehaviour
{
    void Start()
    {
        gameObject.transform.position = transform.position;
        gameObject.transform.SetParent(transform);
    }
}
