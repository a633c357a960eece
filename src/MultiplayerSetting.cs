/*
 * Keeps one shared instance of the lobby and scene settings in a static field, kept across scene
 * loads, and destroys any later copy of this object.
 */
using UnityEngine;

public class MultiplayerSetting : MonoBehaviour
{
    public static MultiplayerSetting multiplayerSetting;
    public bool delayStart;
    public int maxPlayers;
    public int menuScene;
    public int multiplayerScene;
    public int map1Scene;



    private void Awake()
    {
        // The first instance to wake claims the static reference.
        if (MultiplayerSetting.multiplayerSetting == null)
        {
            MultiplayerSetting.multiplayerSetting = this;
            DontDestroyOnLoad(this.gameObject);
        }
        else
        {
            if (MultiplayerSetting.multiplayerSetting != this)
            {
                Destroy(this.gameObject);
            }
        }
    }
}
