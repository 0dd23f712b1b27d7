/// <summary>
/// Enumerates five connection states, valued 0 to 4 in declaration order.
/// </summary>
public enum ConnectionState
{
    Disconnected,
    Connecting,
    Connected,
    Disconnecting,
    InitializingApplication
}
