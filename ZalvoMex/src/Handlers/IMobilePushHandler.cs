using System;
using System.Threading.Tasks;

namespace ZalvoMex.Handlers
{
    /// <summary>
    /// Handles the mobile push messages of the signed-in user; IMobilePushFactory makes one per API service.
    /// Disposing it ends the push connection.
    /// </summary>
    public interface IMobilePushHandler : IDisposable
    {
        bool IsConnected { get; }

        /// <summary>
        /// Connects to the push service once; later calls give the same task. A failure is logged, not thrown.
        /// </summary>
        Task StartAsync();
    }
}
