/// <summary>Defines an option for matchmaking to use for PhotonNetwork.JoinRandomRoom(), etc.</summary>
public enum MatchmakingMode : byte
{
    /// <summary>Fills up rooms (oldest first) to get players into as few rooms as possible.</summary>
    FillRoom = 0,
    /// <summary>Distributes players across available rooms sequentially but takes filter into account. Without filter, rooms get players evenly distributed.</summary>
    SerialMatching = 1,
    /// <summary>Joins a (fully) random room. Expected properties must match but aside from this, any available room might be selected.</summary>
    RandomMatching = 2
}
