using System;

/// <summary>
/// Flags used in GetCustomProperties() and OnPhotonCustomRoomPropertiesChanged(...).
/// </summary>
[Flags]
public enum PropertyTypeFlag : byte
{
    /// <summary>
    /// No flag set.
    /// </summary>
    None = 0,
    /// <summary>
    /// Gets flag for game attributes.
    /// </summary>
    Game = 1,
    /// <summary>
    /// Gets flag for actor/player attributes.
    /// </summary>
    Actor = 2,

    /// <summary>
    /// Applies to Room and .Actor.
    /// </summary>
    GameAndActor = Game | Actor
}
