using System;
using System.IO.Pipes;
using System.Threading;
using System.Threading.Tasks;
using Formula.Core;
using Formula.Services.Log.Handlers;

namespace ZalvoMex.Infrastructure.IPC
{
    public sealed class IpcServer : IDisposable
    {
        /// <summary>
        /// Used when no suffix is given; otherwise the name is built as "Purple_{suffix}".
        /// </summary>
        private const string DefaultPipeName = "Purple";
        private const string PipeNameTemplate = "Purple_{0}";
        private readonly ILogHandler _logHandler = null;
        private readonly Func<IpcCommand, CancellationToken, Task<bool>> _onCommandAsync = null;
        private readonly string _pipeName;
        private readonly object _syncRoot;
        private CancellationTokenSource _cts = null;
        /// <summary>
        /// Held so that Dispose can close a pending wait; access goes through _syncRoot.
        /// </summary>
        private NamedPipeServerStream _currentServer = null;
        private bool _disposed;
        private Task _worker;
    }
}
