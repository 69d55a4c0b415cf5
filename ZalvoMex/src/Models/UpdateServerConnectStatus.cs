/*
 * State of the connection to the update server.
 */
namespace ZalvoMex.Models {
    public enum UpdateServerConnectStatus {
        Checking,
        Failed,
        Success
    }
}
