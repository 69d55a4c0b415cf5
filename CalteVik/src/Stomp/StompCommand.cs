/*
 * Names the STOMP frame commands; the enum names are written and parsed as the command line, so
 * their spelling must match the protocol.
 */
namespace CalteVik.Stomp
{
    /// <summary>
    /// STOMPで使用されるコマンド
    /// </summary>
    internal enum StompCommand
    {
        // serverToClient
        CONNECTED,
        MESSAGE,
        RECEIPT,
        ERROR,
        
        // clientToServer
        CONNECT,
        SEND,
        SUBSCRIBE,
        UNSUBSCRIBE,
        BEGIN,
        COMMIT,
        ABORT,
        ACK,
        NACK,
        DISCONNECT
    }
}
