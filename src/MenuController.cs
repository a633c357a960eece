/*
 * Holds the main menu's choices: the save slot, whether a new character is being created, whether
 * to play offline, and the picked class, which syncPlayerInfo hands to PlayerInfo. One instance
 * survives scene loads. Once the game has moved on from the scene the new character started in,
 * creatingNew is cleared, so later scenes load the save instead of writing defaults over it.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class MenuController : MonoBehaviour
{
    static MenuController instance;

    public int currentSlot;
    public bool creatingNew;
    public bool playingOffline;
    bool inGame;

    void Awake()
    {
        if (instance != null && instance != this)
        {
            Destroy(gameObject);
            return;
        }
        instance = this;
        DontDestroyOnLoad(gameObject);
        SceneManager.sceneLoaded += OnSceneLoaded;
    }

    void OnDestroy()
    {
        if (instance == this)
            SceneManager.sceneLoaded -= OnSceneLoaded;
    }

    void OnSceneLoaded(Scene scene, LoadSceneMode mode)
    {
        if (inGame)
            creatingNew = false;
        inGame = scene.buildIndex != MultiplayerSetting.multiplayerSetting.menuScene;
    }

    public void OnClickCharacterPick(int whichCharacter)
    {
        PlayerInfo.PI.mySelectedCharacter = whichCharacter;
    }

    public void syncPlayerInfo()
    {
        PlayerInfo.PI.currentSlot = currentSlot;
        PlayerInfo.PI.creatingNew = creatingNew;
        PlayerInfo.PI.updatedInfo = true;
    }
}
