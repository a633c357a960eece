/*
 * The menu's side of Photon: connects when the menu starts, then starts play online (joins any
 * open room, or creates one of MultiplayerSetting.maxPlayers when none is found) or offline (a
 * room of one in offline mode). PhotonRoom takes over once a room is joined.
 */
using Photon.Pun;
using Photon.Realtime;
using UnityEngine;

public class PhotonLobby : MonoBehaviourPunCallbacks
{
    void Start()
    {
        PhotonNetwork.OfflineMode = false;
        PhotonNetwork.ConnectUsingSettings();
    }

    public override void OnConnectedToMaster()
    {
        PhotonNetwork.AutomaticallySyncScene = true;
        Debug.Log("Connected to the master server" + (PhotonNetwork.OfflineMode ? " (offline)" : ""));
    }

    public void OnBattleButtonClicked()
    {
        PhotonNetwork.JoinRandomRoom();
    }

    public override void OnJoinRandomFailed(short returnCode, string message)
    {
        CreateRoom();
    }

    public override void OnCreateRoomFailed(short returnCode, string message)
    {
        CreateRoom();
    }

    void CreateRoom()
    {
        RoomOptions roomOptions = new RoomOptions { IsVisible = true, IsOpen = true, MaxPlayers = MultiplayerSetting.multiplayerSetting.maxPlayers };
        PhotonNetwork.CreateRoom(null, roomOptions);
    }

    public void OnPlayOfflineButtonClicked()
    {
        PhotonNetwork.OfflineMode = true;
        PhotonNetwork.CreateRoom("Offline");
    }
}
