/// <summary>
/// Used for PhotonView's property ViewSynchronization to decide how updates are sent and applied.
/// </summary>
public enum ViewSynchronization
{
    /// <summary>
    /// All serialized data becomes sent and received. Less performance due to bigger package size.
    /// </summary>
    ReliableDeltaCompressed = 1,

    /// <summary>
    /// Sends only updates but no full synchronization (which is only done when a new player enters and then sends updates).
    /// </summary>
    Unreliable = 2,

    /// <summary>
    /// Sends changes immediately but nothing if nothing changed (saves some messages - a bit like delta compression).
    /// </summary>
    UnreliableOnChange = 3,

    /// <summary>
    /// Used to turn of synchronization.
    /// </summary>
    Off = 0
}
