namespace ExitGames.Client.Photon.Chat
{
    /// <summary>Options for authentication providers (as enum).</summary>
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

        /// <summary>Disables custom authentication. Same as not providing any AuthenticationValues for connect (more precisely for the relevant Op Authenticate).</summary>
        None = byte.MaxValue,
    }
}
