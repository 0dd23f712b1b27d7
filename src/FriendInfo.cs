public class FriendInfo
{
    /// <summary>Name is the display name for the friend.</summary>
    public string Name { get; protected internal set; }

    /// <summary>IsOnline is true if the user is online.</summary>
    public bool IsOnline { get; protected internal set; }

    /// <summary>Room is the name of the room the friend is in, if any.</summary>
    public string Room  { get; protected internal set; }

    /// <summary>IsInRoom is a shortcut to see if the friend is online and the Room is non empty.</summary> 
    public bool IsInRoom
    {
        // A leftover Room on an offline friend still yields false.
        get { return this.IsOnline && !string.IsNullOrEmpty(this.Room);  } 
    }

    /// <summary>ToString() info for this object, more or less for debugging.</summary> 
    public override string ToString()
    {
        // Offline wins regardless of Room. Online with an empty Room prints "on master".
        return string.Format("{0}\t is: {1}", this.Name, (!this.IsOnline) ? "offline" : (this.IsInRoom) ? "playing" : "on master");
    }
}
