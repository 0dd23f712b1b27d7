// Replacement for Photon's Unity networking client, with the members the scripts call, working
// against the in-process server stand-in (PhotonServer). Written from its callers; see the README.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public static class PhotonNetwork
{
    /// <summary>How many times a second this player's views send their values.</summary>
    public const int SerializationRate = 10;

    public static PhotonServer Server = new PhotonServer();
    public static IPunPrefabPool PrefabPool = new DefaultPool();
    public static bool automaticallySyncScene;
    public static Room room { get; private set; }

    static readonly PhotonPlayer player = new PhotonPlayer("Me");
    static readonly Queue<Action> later = new Queue<Action>();
    static bool connected;
    static int lastViewID = 1000;

    static PhotonNetwork()
    {
        Engine.FrameStarted += Dispatch;
    }

    /// <summary>The room's first player still in it.</summary>
    public static bool isMasterClient
    {
        get { return room != null && room.players[0] == player; }
    }

    public static PhotonPlayer[] playerList
    {
        get { return room == null ? new PhotonPlayer[0] : room.players.ToArray(); }
    }

    /// <summary>What the server answers reaches the scripts on a later frame, never inside the call.</summary>
    internal static void Later(Action action)
    {
        later.Enqueue(action);
    }

    static void Callback(string message)
    {
        Later(() => Engine.Broadcast(message));
    }

    static void Dispatch()
    {
        for (int n = later.Count; n > 0; n--)
        {
            later.Dequeue()();
        }
        if (room != null && Engine.FrameCount % (int)(1 / (Engine.Step * SerializationRate)) == 0)
        {
            foreach (PhotonView view in UnityEngine.Object.FindObjectsOfType<PhotonView>().Where(v => v.isMine))
            {
                var stream = new PhotonStream(true, null);
                view.Serialize(stream);
                Server.Sent[view.viewID] = stream.Values;
            }
        }
    }

    /// <summary>
    /// The game version is ignored in this stub; in Photon it keeps clients of different game
    /// versions apart.
    /// </summary>
    public static void ConnectUsingSettings(string gameVersion)
    {
        connected = Server.Reachable;
        Callback(connected ? "OnConnectedToMaster" : "OnFailedToConnectToPhoton");
    }

    public static void JoinLobby(TypedLobby lobby)
    {
        if (connected) Callback("OnJoinedLobby");
    }

    public static void CreateRoom(string roomName, RoomOptions options, TypedLobby lobby)
    {
        if (!connected) return;
        Joined(Server.Create(roomName, options, player), "OnPhotonCreateRoomFailed");
    }

    public static void JoinOrCreateRoom(string roomName, RoomOptions options, TypedLobby lobby)
    {
        if (!connected) return;
        Joined(Server.Join(roomName, player) ?? Server.Create(roomName, options, player), "OnPhotonJoinRoomFailed");
    }

    static void Joined(Room joined, string failure)
    {
        Later(() =>
        {
            room = joined;
            Engine.Broadcast(joined == null ? failure : "OnJoinedRoom");
        });
    }

    public static void Disconnect()
    {
        if (!connected) return;
        connected = false;
        if (room != null) Server.Leave(room, player);
        room = null;
        Callback("OnDisconnectedFromPhoton");
    }

    public static RoomInfo[] GetRoomList()
    {
        return connected ? Server.Rooms.Where(r => r.visible).ToArray<RoomInfo>() : new RoomInfo[0];
    }

    /// <summary>
    /// This only loads the scene here, at the end of the frame, whatever automaticallySyncScene
    /// says; in Photon, with that flag on, the master client's load also reaches the other clients
    /// in the room.
    /// </summary>
    public static void LoadLevel(string levelName)
    {
        Application.LoadLevel(levelName);
    }

    /// <summary>
    /// The group is ignored in this stub, and no other client learns of the object; Photon
    /// instantiates it on the other clients too.
    /// </summary>
    public static GameObject Instantiate(string prefabName, Vector3 position, Quaternion rotation, int group)
    {
        return Spawn(prefabName, position, rotation, NextViewID(), true);
    }

    internal static int NextViewID()
    {
        return ++lastViewID;
    }

    internal static GameObject Spawn(string prefabName, Vector3 position, Quaternion rotation, int viewID, bool mine)
    {
        GameObject spawned = PrefabPool.Instantiate(prefabName, position, rotation);
        PhotonView view = spawned.GetComponent<PhotonView>();
        view.viewID = viewID;
        view.isMine = mine;
        return spawned;
    }
}

/// <summary>Takes prefabs by name from those registered, as from Unity's Resources folder.</summary>
public class DefaultPool : IPunPrefabPool
{
    public readonly Dictionary<string, GameObject> Prefabs = new Dictionary<string, GameObject>();

    public GameObject Instantiate(string prefabId, Vector3 position, Quaternion rotation)
    {
        return UnityEngine.Object.Instantiate(Prefabs[prefabId], position, rotation);
    }

    public void Destroy(GameObject gameObject)
    {
        UnityEngine.Object.Destroy(gameObject);
    }
}
