/// <summary>
/// Orders three log levels from ErrorsOnly (0) up to Full (2).
/// </summary>
public enum PhotonLogLevel
{
    ErrorsOnly,
    Informational,
    Full,
}
