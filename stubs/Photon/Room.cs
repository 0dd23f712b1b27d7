// Replacement for Photon's Unity networking client: players, rooms and their options. Written
// from its callers; see the README.
using System.Collections.Generic;

public class PhotonPlayer
{
    public PhotonPlayer(string name)
    {
        this.name = name;
    }

    public string name { get; private set; }
}

public class RoomInfo
{
    internal readonly List<PhotonPlayer> players = new List<PhotonPlayer>();

    public string name { get; internal set; }
    public int playerCount { get { return players.Count; } }
    public int maxPlayers { get; internal set; }
    public bool open { get; set; } = true;
    public bool visible { get; internal set; } = true;
}

/// <summary>The room this client is in; closing it closes it on the server.</summary>
public class Room : RoomInfo
{
}

public class RoomOptions
{
    public bool isVisible = true;
    public int maxPlayers;
}

public class TypedLobby
{
    public static readonly TypedLobby Default = new TypedLobby();
}
