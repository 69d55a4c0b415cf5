using Formula.Agents.PurpleOn.Models;
using Formula.Services.Log.Handlers;
using ZalvoMex.Compatibility;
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
    }
}
