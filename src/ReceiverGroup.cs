/// <summary>
/// PhotonNetwork.RPC() and PhotonView.RPC() target options. Tells Photon who receives your RPCs.
/// </summary>
public enum ReceiverGroup : byte
{
    /// <summary>
    /// Sends the RPC to everyone else. This is the default setting of RaiseEventOptions.Receivers.
    /// </summary>
    Others = 0,
    /// <summary>
    /// Sends the RPC to everyone else and executes it locally as well.
    /// </summary>
    All = 1,

    /// <summary>
    /// Sends the RPC to the Master Client (only).
    /// </summary>
    MasterClient = 2
}
