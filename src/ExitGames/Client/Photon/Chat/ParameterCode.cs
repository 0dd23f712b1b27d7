#region Using Directives

#if UNITY_4_7 || UNITY_5 || UNITY_5_3_OR_NEWER
#define UNITY
#endif

// ReSharper disable RedundantUsingDirective
using System;
using ExitGames.Client.Photon;
#endregion

namespace ExitGames.Client.Photon.Chat
{
    /// <summary>
    /// Contains codes for operation and event parameters used by Photon.
    /// </summary>
    public class ParameterCode
    {
        /// <summary>
        /// (224) Used in the Photon Cloud and deprecated.
        /// </summary>
        public const byte ApplicationId = 224;

        /// <summary>
        /// (221) Used in the Photon Cloud to authenticate an (end)user via a token.
        /// </summary>
        public const byte Secret = 221;

        /// <summary>
        /// (220) Used in the Photon Cloud. As of now, this is read-only and included in the EventData when joining.
        /// </summary>
        public const byte AppVersion = 220;


        /// <summary>
        /// (217) Used in the Photon Cloud to select the backend for the client. See enum ClientAuthenticationType.
        /// </summary>
        public const byte ClientAuthenticationType = 217;

        /// <summary>
        /// (216) Used in the Photon Cloud to send additional parameters to the backend.
        /// </summary>
        public const byte ClientAuthenticationParams = 216;

        /// <summary>
        /// (214) Used in the Photon Cloud to authenticate the client server-side.
        /// </summary>
        public const byte ClientAuthenticationData = 214;
        
        /// <summary>
        /// (210) Used in the Photon Cloud ONLY for the AppId and Token to select the region for a client.
        /// </summary>
        public const byte Region = 210;

        /// <summary>
        /// (230) Address of a (game) server to use.
        /// </summary>
        public const byte Address = 230;

        /// <summary>
        /// (225) Used in the Photon Cloud. Informs user about chosen User Id. Some operations return this to clients.
        /// </summary>
        public const byte UserId = 225;
    }
}
