/// <summary>
/// Options for authentication providers (as enum). See: https://doc.photonengine.com/en-us/pun/v2/connection-and-authentication/authentication#security_authentication_with_external_service
/// </summary>
/// <remarks>
/// While this enum is available in the Realtime API, only some of the external auth services are known to need a plugin. The enum values of less-known services may clash.
/// Custom auth does not need this.
/// </remarks>
public enum CustomAuthenticationType : byte
{
    /// <summary>Use a custom authentication service. Currently the only implemented option.</summary>
    Custom,

    /// <summary>(1) Authenticates users by their Steam Account. Set Steam's ticket as "ticket" via AddAuthParameter().</summary>
    Steam,

    /// <summary>(2) Authenticates users by their Facebook Account. Provide the Facebook "token" via AddAuthParameter().</summary>
    Facebook,

    /// <summary>
    /// Set to 255, the largest byte value, well above the provider values 0, 1 and 2 and any that
    /// follow them in order.
    /// </summary>
    None = byte.MaxValue
}
