using System;
using System.IO;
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

        /// <summary>
        /// Serves the pipe "Purple", or "Purple_{suffix}"; each command read is handed to
        /// <paramref name="onCommandAsync"/>, and its answer goes back to the sender.
        /// </summary>
        public IpcServer(ILogHandler logHandler, Func<IpcCommand, CancellationToken, Task<bool>> onCommandAsync, string suffix = null)
        {
            _logHandler = logHandler;
            _onCommandAsync = onCommandAsync;
            _pipeName = GetPipeName(suffix);
            _syncRoot = new object();
        }

        /// <summary>
        /// Takes the pipe and serves it; false when an earlier instance holds it.
        /// </summary>
        public bool Start()
        {
            lock (_syncRoot)
            {
                try
                {
                    _currentServer = CreateServer();
                }
                catch (IOException e)
                {
                    _logHandler.Debug($"IPC pipe {_pipeName} is held by an earlier instance: {e.Message}");
                    return false;
                }

                _cts = new CancellationTokenSource();
                _worker = Task.Run(() => ServeAsync(_cts.Token));
                return true;
            }
        }

        /// <summary>
        /// Sends <paramref name="command"/> to the instance that holds the pipe, waiting at most
        /// <paramref name="timeoutMilliseconds"/> in all; true when its handler took the command.
        /// </summary>
        public static bool Send(string suffix, IpcCommand command, int timeoutMilliseconds)
        {
            using (var client = new NamedPipeClientStream(".", GetPipeName(suffix), PipeDirection.InOut, PipeOptions.Asynchronous))
            {
                var exchange = Task.Run(() =>
                {
                    client.Connect(timeoutMilliseconds);
                    command.Write(client);
                    return client.ReadByte() == 1;
                });
                try
                {
                    return exchange.Wait(timeoutMilliseconds) && exchange.Result;
                }
                catch (AggregateException)
                {
                    return false;
                }
            }
        }

        /// <inheritdoc />
        public void Dispose()
        {
            lock (_syncRoot)
            {
                if (_disposed)
                    return;
                _disposed = true;
                _cts?.Cancel();
                _currentServer?.Dispose();
            }
        }

        private static string GetPipeName(string suffix)
        {
            return string.IsNullOrEmpty(suffix) ? DefaultPipeName : string.Format(PipeNameTemplate, suffix);
        }

        private NamedPipeServerStream CreateServer()
        {
            return new NamedPipeServerStream(_pipeName, PipeDirection.InOut, 1, PipeTransmissionMode.Byte, PipeOptions.Asynchronous);
        }

        /// <summary>
        /// One client at a time: reads its command, answers 1 when it was handled and 0 when not,
        /// then waits for the client to close, so that the answer is read before the pipe goes.
        /// </summary>
        private async Task ServeAsync(CancellationToken token)
        {
            while (!token.IsCancellationRequested)
            {
                NamedPipeServerStream server = null;
                try
                {
                    lock (_syncRoot)
                    {
                        if (_disposed)
                            return;
                        server = _currentServer = _currentServer ?? CreateServer();
                    }

                    await server.WaitForConnectionAsync(token).ConfigureAwait(false);
                    var handled = await _onCommandAsync(IpcCommand.Read(server), token).ConfigureAwait(false);
                    server.WriteByte(handled ? (byte)1 : (byte)0);
                    server.Flush();
                    await server.ReadAsync(new byte[1], 0, 1).ConfigureAwait(false);
                }
                catch (Exception e)
                {
                    if (!token.IsCancellationRequested)
                        _logHandler.WriteError($"IPC pipe {_pipeName}: {e}");
                    // The pipe went to another process: there is nothing left to serve.
                    if (server == null)
                        return;
                }
                finally
                {
                    lock (_syncRoot)
                    {
                        server?.Dispose();
                        _currentServer = null;
                    }
                }
            }
        }
    }
}
