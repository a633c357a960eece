/*
 * The room's side of the game. Once a room is joined, the master loads the start location for the
 * whole room. Every game scene that loads while in a room gets the local PhotonNetworkPlayer,
 * which spawns the avatar. The portal asks it for the next map, for which the local character is
 * saved first. One instance survives scene loads.
 */
using System.IO;
using Photon.Pun;
using UnityEngine;
using UnityEngine.SceneManagement;

public class PhotonRoom : MonoBehaviourPunCallbacks
{
    public static PhotonRoom room;

    void Awake()
    {
        if (room != null && room != this)
        {
            Destroy(gameObject);
            return;
        }
        room = this;
        DontDestroyOnLoad(gameObject);
        SceneManager.sceneLoaded += OnSceneFinishedLoading;
    }

    void OnDestroy()
    {
        if (room == this)
            SceneManager.sceneLoaded -= OnSceneFinishedLoading;
    }

    public override void OnJoinedRoom()
    {
        Debug.Log("Joined room with " + PhotonNetwork.CurrentRoom.PlayerCount + " player(s)");
        if (PhotonNetwork.IsMasterClient)
            PhotonNetwork.LoadLevel(MultiplayerSetting.multiplayerSetting.multiplayerScene);
    }

    void OnSceneFinishedLoading(Scene scene, LoadSceneMode mode)
    {
        if (PhotonNetwork.InRoom && scene.buildIndex != MultiplayerSetting.multiplayerSetting.menuScene)
            PhotonNetwork.Instantiate(Path.Combine("PhotonPrefabs", "PhotonNetworkPlayer"), transform.position, Quaternion.identity, 0);
    }

    public void GoToMap1()
    {
        LoadMap(MultiplayerSetting.multiplayerSetting.map1Scene);
    }

    public void GoToMultiplayer()
    {
        LoadMap(MultiplayerSetting.multiplayerSetting.multiplayerScene);
    }

    /// <summary>Saves the local character first, as leaving for the menu does, so the next map
    /// loads its progress.</summary>
    void LoadMap(int scene)
    {
        foreach (GameObject player in GameObject.FindGameObjectsWithTag("Player"))
        {
            if (player.GetComponent<PhotonView>().IsMine)
                player.GetComponent<PlayerStats>().Save();
        }
        PhotonNetwork.LoadLevel(scene);
    }
}
