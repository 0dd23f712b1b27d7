/// <summary>
/// References the kind of join-operation including matchmaking.
/// </summary>
internal enum JoinType
{
    /// <summary>
    /// Members have implicit values 0 to 3 in declaration order.
    /// </summary>
    CreateRoom,
    JoinRoom,
    JoinRandomRoom,
    JoinOrCreateRoom,
}
