/*
 * Owns at most one IpcServer: StartIpcServer creates it and StopIpcServer disposes it, both under
 * one shared lock. The server is built with the log handler and the command handler's HandleAsync.
 */
using Formula.Services.Log.Handlers;
using ZalvoMex.Handlers;
using ZalvoMex.Infrastructure.IPC;

namespace ZalvoMex.Services
{
    public class IpcService : IIpcService
    {
        private readonly IIpcCommandHandler _ipcCommandHandler;
        private readonly ILogHandler _logHandler;
        /// <summary>
        /// Guards IsStarted and _ipcServer together, so concurrent start and stop calls cannot
        /// interleave.
        /// </summary>
        private readonly object _syncRoot;

        private IpcServer _ipcServer;

        public IpcService(IIpcCommandHandler ipcCommandHandler, ILogHandler logHandler)
        {
            _ipcCommandHandler = ipcCommandHandler;
            _logHandler = logHandler;
            _syncRoot = new object();
        }

        /// <summary>
        /// False when an earlier instance holds the pipe.
        /// </summary>
        public bool IsStarted { get; private set; }

        /// <inheritdoc />
        public void StartIpcServer()
        {
            lock (_syncRoot)
            {
                // A repeat call while started returns at once, so a second server is never built
                // over a running one.
                if (IsStarted)
                    return;

                var ipcServer = new IpcServer(_logHandler, _ipcCommandHandler.HandleAsync);
                // Start's result decides whether the server is kept. A server that fails to start
                // is dropped, and the next call tries again with a new one.
                IsStarted = ipcServer.Start();
                _ipcServer = IsStarted ? ipcServer : null;
            }
        }

        /// <inheritdoc />
        public void StopIpcServer()
        {
            lock (_syncRoot)
            {
                // The null check covers a service that was never started or already stopped;
                // IsStarted is reset either way.
                _ipcServer?.Dispose();
                _ipcServer = null;
                IsStarted = false;
            }
        }
    }
}
