/*
 * Destroys this object, or its first child, when animation events call these methods.
 */
using UnityEngine;
public class BashEventAnim : MonoBehaviour
{
    public void DestroyMe()
    {
        Destroy(this.gameObject);
    }

    public void DestroyFirstChild()
    {
        Destroy(this.gameObject.transform.GetChild(0).gameObject);
    }
}
