/*
 * Wi-Fi access point connection states stored in a byte, from Idle (0) to Disconnecting (9), and
 * serialized to JSON by name.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace Evtavo.Platform.DAL.Player.Access.Network
{
    [JsonConverter(typeof(StringEnumConverter))]
    public enum AccessPointState : byte
    {
        Idle = 0,
        Configured = 1,
        Connecting = 2,
        Authoring = 3,
        ObtainingIpAddress = 4,
        Connected = 5,
        PasswordError = 6,
        OtherFailed = 7,
        Disconnected = 8,
        Disconnecting = 9,
        // 调用方使用的名称
        None = Idle,
        /// <summary>
        /// Each alias shares the value of the state above it, so Saved == Configured (1) and
        /// Failure == OtherFailed (7) compare equal.
        /// </summary>
        Saved = Configured,
        Associating = Connecting,
        Authenticating = Authoring,
        Gettingipaddress = ObtainingIpAddress,
        IncorrectPassword = PasswordError,
        Failure = OtherFailed,
        DisConnected = Disconnected,
        DisConnecting = Disconnecting
    }
}
