/// <summary>Defines the type of matchmaking that a lobby uses.</summary>
public enum LobbyType : byte
{
    /// <summary>The default lobby.</summary>
    Default = 0,
    /// <summary>Lobbies of SqlLobby type use the rooms matchmaking filter when looking for a room.</summary>
    SqlLobby = 2,
    /// <summary>Async random join support.</summary>
    AsyncRandomLobby = 3
}
