using Formula.Services.Log.Handlers;
using ZalvoMex.Handlers;
using ZalvoMex.Infrastructure.IPC;

namespace ZalvoMex.Services
{
    /// <summary>
    /// Starts and stops the IPC server that forwards commands to the handler.
    /// </summary>
    public class IpcService : IIpcService
    {
        private readonly IIpcCommandHandler _ipcCommandHandler;
        private readonly ILogHandler _logHandler;
        /// <summary>
        /// Lock object for starting and stopping the server.
        /// </summary>
        private readonly object _syncRoot;

        private IpcServer _ipcServer;

        public bool IsStarted { get; private set; }
    }
}
