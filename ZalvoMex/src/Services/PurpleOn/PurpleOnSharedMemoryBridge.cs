/*
 * Writes the launcher's run status into shared memory through the handler, logging each write
 * first; PurpleOnService exposes both writes.
 */
using Formula.Agents.PurpleOn.Models;
using Formula.Services.Log.Handlers;
using ZalvoMex.Handlers;
using Splat;
using System;

namespace ZalvoMex.Services.PurpleOn
{
    /// <summary>
    /// Writes sign-in state through the shared-memory handler and logs the calls.
    /// </summary>
    public class PurpleOnSharedMemoryBridge : IPurpleOnSharedMemoryBridge
    {
        private readonly Lazy<ILogHandler> _logHandler;
        private readonly Lazy<PurpleOnSharedMemoryHandler> _sharedMemoryHandler;

        public PurpleOnSharedMemoryBridge(Lazy<ILogHandler> logHandler, Lazy<PurpleOnSharedMemoryHandler> sharedMemoryHandler)
        {
            _logHandler = logHandler;
            _sharedMemoryHandler = sharedMemoryHandler;
        }

        public void WriteSignInResult(PurpleRunStatus status)
        {
            _logHandler.Value.Debug($"[PurpleOnSharedMemoryBridge] sign-in result {status}");
            // The status is written as given; WriteAlready below is the same write with
            // PurpleRunStatus.Already fixed.
            _sharedMemoryHandler.Value.Write(status);
        }

        public void WriteAlready()
        {
            // The log line comes before the write, so it appears even if the write throws.
            _logHandler.Value.Debug("[PurpleOnSharedMemoryBridge] already running");
            _sharedMemoryHandler.Value.Write(PurpleRunStatus.Already);
        }
    }
}
