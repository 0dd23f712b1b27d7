/// <summary>
/// Available options for handling encryption keys and modes.
/// </summary>
public enum EncryptionMode
{
    /// <summary>Payload encryption with either fixed keys or diffie-hellman generated keys.</summary>
    PayloadEncryption = 0,
    /// <summary>Datagram encryption with GCM mode. Header is not encrypted. Resent messages are encoded the same as their initial transfer.</summary>
    DatagramEncryption = 10
}
