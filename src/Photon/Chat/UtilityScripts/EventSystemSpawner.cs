/*
 * On Start, looks for an existing EventSystem and builds a new one, with a standalone input module
 * for pointer and keyboard input, only when the search finds nothing.
 */
using UnityEngine;
using UnityEngine.EventSystems;


namespace Photon.Chat.UtilityScripts
{
    /// <summary>Small script that spawns an eventsystem if ther is none yet.</summary>
    /// <remarks>ChatGui requires an eventsystem and this makes it easier to add the ChatGui to a scene.</remarks>
    public class EventSystemSpawner : MonoBehaviour
    {
        private void Start()
        {
            // FindObjectOfType skips inactive objects, so an inactive EventSystem leads to a
            // second one being created.
            EventSystem esys = FindObjectOfType<EventSystem>();
            if (esys == null)
            {
                GameObject eventSystem = new GameObject("EventSystem");
                eventSystem.AddComponent<EventSystem>();
                eventSystem.AddComponent<StandaloneInputModule>();
            }
        }
    }
}
