/// <summary>Defines how a join operation treats a room that may or may not exist yet.</summary>
public enum JoinMode : byte
{
    /// <summary>Default join behaviour.</summary>
    Default = 0,
    /// <summary>Will create the room if it does not exist yet.</summary>
    CreateIfNotExists = 1,
    /// <summary>Joins the room or rejoins it as the same actor.</summary>
    JoinOrRejoin = 2,
    /// <summary>Only rejoins a room the client was in before.</summary>
    RejoinOnly = 3
}
