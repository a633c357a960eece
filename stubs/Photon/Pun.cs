// Stand-in for Photon PUN and Photon Realtime: the Photon cloud and client can't be had here, so
// this is one local client and an in-process stand-in of the server's rooms. Callbacks are queued
// and dispatched to active MonoBehaviourPunCallbacks at the start of the next frame, and the views
// this client controls write their observed streams ten times a second. The host can let a remote
// player join the room. Written from the project's callers.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;

namespace Photon.Realtime
{
    public class Player
    {
        public string NickName;
        public int ActorNumber;
        public bool IsLocal;
    }

    public class Room
    {
        public string Name;
        public int MaxPlayers;
        public bool IsOpen = true;
        internal readonly List<Player> players = new List<Player>();
        public int PlayerCount => players.Count;
    }

    public class RoomOptions
    {
        public int MaxPlayers;
        public bool IsVisible = true;
        public bool IsOpen = true;
    }
}

namespace Photon.Pun
{
    using Photon.Realtime;

    public enum RpcTarget { All, Others, MasterClient, AllBuffered, OthersBuffered, AllViaServer, AllBufferedViaServer }

    [AttributeUsage(AttributeTargets.Method)]
    public class PunRPC : Attribute { }

    public struct PhotonMessageInfo { public Player Sender; }

    public interface IPunObservable
    {
        void OnPhotonSerializeView(PhotonStream stream, PhotonMessageInfo info);
    }

    /// <summary>Values written by the owner, read back in the same order by the others.</summary>
    public class PhotonStream
    {
        readonly Queue<object> data;
        public bool IsWriting { get; }
        public PhotonStream(bool write, object[] incomingData)
        {
            IsWriting = write;
            data = new Queue<object>(incomingData ?? Array.Empty<object>());
        }
        public void SendNext(object obj) => data.Enqueue(obj);
        public object ReceiveNext() => data.Dequeue();
        public object[] ToArray() => data.ToArray();
    }

    public class PhotonView : MonoBehaviour
    {
        static int nextViewId = 1;
        /// <summary>
        /// Each PhotonView takes the next number from one shared counter when it is created, so IDs
        /// do not encode the owner, unlike PUN, which allocates view IDs in a block per actor
        /// number.
        /// </summary>
        [NonSerialized] public int ViewID = nextViewId++;
        public Player Owner;
        /// <summary>Owned by the local player; objects with no owner (scene and room objects) are the master's.</summary>
        public bool IsMine => Owner != null ? Owner.IsLocal : PhotonNetwork.IsMasterClient;

        /// <summary>Runs the [PunRPC] method on this object's behaviours for the targets that are this client.</summary>
        public void RPC(string methodName, RpcTarget target, params object[] parameters)
        {
            if (target == RpcTarget.Others || target == RpcTarget.OthersBuffered) return;
            if (target == RpcTarget.MasterClient && !PhotonNetwork.IsMasterClient) return;
            bool found = false;
            foreach (MonoBehaviour b in gameObject.GetComponents<MonoBehaviour>())
                foreach (MethodInfo m in b.GetType().GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
                    if (m.Name == methodName && m.GetCustomAttribute<PunRPC>() != null)
                    {
                        found = true;
                        Engine.Invoke(b, m, parameters);
                    }
            if (!found) Debug.LogError("RPC method '" + methodName + "' not found on " + name);
        }
    }

    public class PhotonTransformView : MonoBehaviour
    {
        public bool m_UseLocal;
    }

    public class MonoBehaviourPun : MonoBehaviour
    {
        public PhotonView photonView => GetComponent<PhotonView>();
    }

    public class MonoBehaviourPunCallbacks : MonoBehaviourPun
    {
        public virtual void OnConnectedToMaster() { }
        public virtual void OnJoinedRoom() { }
        public virtual void OnJoinRandomFailed(short returnCode, string message) { }
        public virtual void OnCreateRoomFailed(short returnCode, string message) { }
        public virtual void OnLeftRoom() { }
        public virtual void OnPlayerEnteredRoom(Player newPlayer) { }
    }

    public class AppSettings { public string AppIdChat = ""; }
    public class ServerSettings { public AppSettings AppSettings = new AppSettings(); }

    public static class PhotonNetwork
    {
        static readonly List<Room> serverRooms = new List<Room>();
        static readonly Queue<Action<MonoBehaviourPunCallbacks>> callbacks = new Queue<Action<MonoBehaviourPunCallbacks>>();
        static bool offline;
        static int nextActor;
        /// <summary>Stream writes a second.</summary>
        const int SerializationRate = 10;

        public static bool AutomaticallySyncScene;
        public static bool IsConnected { get; private set; }
        public static Room CurrentRoom { get; private set; }
        public static Player LocalPlayer { get; private set; }
        public static ServerSettings PhotonServerSettings { get; private set; }
        public static bool InRoom => CurrentRoom != null;
        public static bool IsMasterClient => offline || (CurrentRoom != null && CurrentRoom.players[0] == LocalPlayer);

        public static void Reset()
        {
            serverRooms.Clear(); callbacks.Clear();
            offline = false; IsConnected = false; CurrentRoom = null; AutomaticallySyncScene = false; nextActor = 1;
            LocalPlayer = new Player { NickName = "Player", ActorNumber = nextActor++, IsLocal = true };
            PhotonServerSettings = new ServerSettings();
        }

        static PhotonNetwork() => Reset();

        static void Callback(Action<MonoBehaviourPunCallbacks> call) => callbacks.Enqueue(call);

        /// <summary>
        /// Dispatches queued callbacks, then, at the send rate, has the observed components of the
        /// views this client controls write their stream; the frame loop calls it at the start of
        /// each frame. There is no other client to read the streams.
        /// </summary>
        public static void Service()
        {
            while (callbacks.Count > 0)
            {
                var call = callbacks.Dequeue();
                foreach (var target in Engine.AllObjects().Where(g => g.activeInHierarchy).SelectMany(g => g.GetComponents<MonoBehaviourPunCallbacks>()).Where(b => b.enabled).ToList())
                {
                    try { call(target); }
                    catch (Exception ex) { Engine.Log("Exception: " + ex); }
                }
            }
            if (CurrentRoom == null || Engine.Frame % (int)Math.Round(1 / (Engine.FrameTime * SerializationRate)) != 0) return;
            foreach (var observed in Engine.AllObjects().Where(g => g.activeInHierarchy && g.GetComponent<PhotonView>()?.IsMine == true).SelectMany(g => g.GetComponents<IPunObservable>()).ToList())
            {
                try { observed.OnPhotonSerializeView(new PhotonStream(true, null), new PhotonMessageInfo { Sender = LocalPlayer }); }
                catch (Exception ex) { Engine.Log("Exception: " + ex); }
            }
        }

        public static bool OfflineMode
        {
            get => offline;
            set
            {
                if (value == offline) return;
                offline = value;
                CurrentRoom = null;
                IsConnected = value;
                if (value) Callback(c => c.OnConnectedToMaster());
            }
        }

        public static bool ConnectUsingSettings()
        {
            if (IsConnected) return false;
            IsConnected = true;
            Callback(c => c.OnConnectedToMaster());
            return true;
        }

        static bool Ready(string what)
        {
            if (IsConnected && CurrentRoom == null) return true;
            Debug.LogError(what + " failed. Client is not on the master server or is already in a room.");
            return false;
        }

        public static bool JoinRandomRoom()
        {
            if (!Ready("JoinRandomRoom")) return false;
            // Rooms are matched only on being open and having a free place; IsVisible is never
            // checked here, unlike Photon, whose random join also skips rooms that are not
            // visible.
            Room room = offline ? null : serverRooms.FirstOrDefault(r => r.IsOpen && (r.MaxPlayers == 0 || r.PlayerCount < r.MaxPlayers));
            if (offline) return CreateRoom(null);
            if (room == null) { Callback(c => c.OnJoinRandomFailed(32760, "No match found")); return true; }
            Join(room);
            return true;
        }

        public static bool CreateRoom(string roomName, RoomOptions roomOptions = null)
        {
            if (!Ready("CreateRoom")) return false;
            roomName ??= Guid.NewGuid().ToString();
            if (serverRooms.Any(r => r.Name == roomName)) { Callback(c => c.OnCreateRoomFailed(32766, "A game with the specified id already exist.")); return true; }
            var room = new Room { Name = roomName, MaxPlayers = roomOptions?.MaxPlayers ?? 0, IsOpen = roomOptions?.IsOpen ?? true };
            if (!offline) serverRooms.Add(room);
            Join(room);
            return true;
        }

        static void Join(Room room)
        {
            room.players.Add(LocalPlayer);
            CurrentRoom = room;
            Callback(c => c.OnJoinedRoom());
        }

        public static bool LeaveRoom(bool becomeInactive = true)
        {
            if (CurrentRoom == null) return false;
            CurrentRoom.players.Remove(LocalPlayer);
            if (CurrentRoom.players.All(p => !p.IsLocal)) serverRooms.Remove(CurrentRoom);
            CurrentRoom = null;
            Callback(c => c.OnLeftRoom());
            if (!offline) Callback(c => c.OnConnectedToMaster());
            return true;
        }

        /// <summary>The master loads the level; with AutomaticallySyncScene the room's clients follow.</summary>
        public static void LoadLevel(int levelNumber) => SceneManager.LoadScene(levelNumber);

        /// <summary>Host side: a remote player joins the current room.</summary>
        public static Player AddRemotePlayer(string nickName)
        {
            var player = new Player { NickName = nickName, ActorNumber = nextActor++ };
            CurrentRoom.players.Add(player);
            Callback(c => c.OnPlayerEnteredRoom(player));
            return player;
        }

        /// <summary>
        /// The group and data arguments are ignored in this stub, so a spawned object never gets
        /// instantiation data, unlike PUN, which hands data to the new PhotonView as its
        /// InstantiationData.
        /// </summary>
        public static GameObject Instantiate(string prefabName, Vector3 position, Quaternion rotation, byte group = 0, object[] data = null) =>
            Spawn(prefabName, position, rotation, LocalPlayer);

        public static GameObject InstantiateRoomObject(string prefabName, Vector3 position, Quaternion rotation, byte group = 0, object[] data = null) =>
            Spawn(prefabName, position, rotation, null);

        /// <summary>Loads the prefab from Resources and sets the owner of every PhotonView in the copy.</summary>
        public static GameObject Spawn(string prefabName, Vector3 position, Quaternion rotation, Player owner)
        {
            if (CurrentRoom == null) { Debug.LogError("Failed to Instantiate prefab: " + prefabName + ". Client should be in a room."); return null; }
            GameObject prefab = Resources.Load<GameObject>(prefabName);
            if (prefab == null) { Debug.LogError("Failed to find prefab in Resources: " + prefabName); return null; }
            foreach (PhotonView v in prefab.GetComponentsInChildren<PhotonView>(true)) v.Owner = owner;
            GameObject go = UnityEngine.Object.Instantiate(prefab, position, rotation);
            foreach (PhotonView v in prefab.GetComponentsInChildren<PhotonView>(true)) v.Owner = null;
            return go;
        }

        /// <summary>
        /// Destroys the object only on this client, with no ownership check, unlike PUN, which logs
        /// an error for a view this client does not control and otherwise removes the object on
        /// every client in the room.
        /// </summary>
        public static void Destroy(GameObject targetGo) => UnityEngine.Object.Destroy(targetGo);
    }
}
