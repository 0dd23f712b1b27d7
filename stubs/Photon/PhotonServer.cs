// Stand-in for Photon's cloud server, in process and without sockets. It holds the rooms, and as
// no second client runs here, the start tells it what the other players do. See the README.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class PhotonServer
{
    public bool Reachable = true;
    public readonly List<Room> Rooms = new List<Room>();

    /// <summary>The last values each of this client's views sent, by view id.</summary>
    public readonly Dictionary<int, object[]> Sent = new Dictionary<int, object[]>();

    int peers;

    internal Room Create(string name, RoomOptions options, PhotonPlayer creator)
    {
        if (Rooms.Any(r => r.name == name)) return null;
        var room = new Room { name = name, maxPlayers = options.maxPlayers, visible = options.isVisible };
        room.players.Add(creator);
        Rooms.Add(room);
        return room;
    }

    /// <summary>A missing, closed or full room is not joined.</summary>
    internal Room Join(string name, PhotonPlayer player)
    {
        Room room = Rooms.FirstOrDefault(r => r.name == name);
        if (room == null || !room.open || (room.maxPlayers > 0 && room.playerCount >= room.maxPlayers)) return null;
        room.players.Add(player);
        return room;
    }

    internal void Leave(Room room, PhotonPlayer player)
    {
        room.players.Remove(player);
        if (room.playerCount == 0) Rooms.Remove(room);
    }

    /// <summary>A room of other players, of four at most.</summary>
    public void OpenRoom(string name, int players, bool closed)
    {
        var room = new Room { name = name, maxPlayers = 4, open = !closed };
        for (int i = 0; i < players; i++) room.players.Add(NewPeer());
        Rooms.Add(room);
    }

    /// <summary>Another player enters this client's room, unless it is closed or full.</summary>
    public bool PeerJoin()
    {
        return PhotonNetwork.room != null && Join(PhotonNetwork.room.name, NewPeer()) != null;
    }

    PhotonPlayer NewPeer()
    {
        return new PhotonPlayer("Peer" + ++peers);
    }

    /// <summary>Another player's RPC to a view; arguments typed as text take the method's types.</summary>
    public void PeerRpc(int viewID, string method, object[] args)
    {
        PhotonNetwork.Later(() => PhotonView.Find(viewID)?.Invoke(method, args));
    }

    /// <summary>Another player's networked object; gives its view id.</summary>
    public int PeerSpawn(string prefab, Vector3 position)
    {
        int id = PhotonNetwork.NextViewID();
        PhotonNetwork.Later(() => PhotonNetwork.Spawn(prefab, position, Quaternion.identity, id, false));
        return id;
    }

    /// <summary>Values another player's view sends, read by the components it observes.</summary>
    public void PeerSend(int viewID, object[] values)
    {
        PhotonNetwork.Later(() => PhotonView.Find(viewID)?.Serialize(new PhotonStream(false, values)));
    }

    /// <summary>The connection drops.</summary>
    public void Drop()
    {
        PhotonNetwork.Disconnect();
    }
}
