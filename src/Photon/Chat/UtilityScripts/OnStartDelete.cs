/*
 * Removes its host object and every child the first time Start runs, and Unity completes the
 * destroy at the end of that frame.
 */
using UnityEngine;

namespace Photon.Chat.UtilityScripts
{
    /// <summary>UtilityScript to destroy a GameObject on Start. (and all child objects obviously)</summary>
    /// Use it to clean up "loading tips" which might come with weird scene names.
    public class OnStartDelete : MonoBehaviour
    {
        private void Start()
        {
            Destroy(this.gameObject);
        }
    }
}
