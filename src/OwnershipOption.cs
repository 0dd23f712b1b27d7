/// <summary>
/// Enum of basic options for ownership modes of PhotonView.
/// </summary>
public enum OwnershipOption
{
    /// <summary>Ownership is fixed. Instantiate defines owner. You can't change the owner later on.</summary>
    Fixed,
    /// <summary>Ownership can be taken away from the current owner who can't object.</summary>
    Takeover,
    /// <summary>Ownership can be requested with PhotonView.RequestOwnership but the current owner has to agree to give up ownership.</summary>
    /// <remarks>The current owner has to implement IPunCallbacks.OnOwnershipRequest to react to the ownership request.</remarks>
    Request
}
