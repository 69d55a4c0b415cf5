using System.Threading;
using System.Threading.Tasks;
using Formula.Services.Log.Handlers;
using ZalvoMex.Infrastructure.IPC;

namespace ZalvoMex.Handlers
{
    /// <summary>
    /// Handles Activate, which a later start of the launcher sends to this one before it exits.
    /// </summary>
    public class IpcCommandHandler : IIpcCommandHandler
    {
        private readonly ILogHandler _logHandler;

        public IpcCommandHandler(ILogHandler logHandler)
        {
            _logHandler = logHandler;
        }

        /// <inheritdoc />
        public Task<bool> HandleAsync(IpcCommand command, CancellationToken cancellationToken)
        {
            if (command.CommandType != IpcCommandType.Activate)
                return Task.FromResult(false);

            _logHandler.Debug($"Activated by a later start: argument '{command.Argument}', payload '{command.Payload}'");
            return Task.FromResult(true);
        }
    }
}
