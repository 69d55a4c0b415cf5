using System;
using System.Threading;
using System.Threading.Tasks;
using Formula.Services.Log.Handlers;
using ZalvoMex.Infrastructure;
using ZalvoMex.Infrastructure.IPC;

namespace ZalvoMex.Handlers
{
    /// <summary>
    /// Handles Activate, which a later start of the launcher sends to this one before it exits.
    /// </summary>
    public class IpcCommandHandler : IIpcCommandHandler
    {
        private readonly ILogHandler _logHandler;
        private readonly Lazy<AppActivationHandler> _appActivationHandler;
        /// <summary>
        /// The thread that made the handler (the start's UI thread in the program), where the
        /// window is brought forward; without one the activation runs in place.
        /// </summary>
        private readonly SynchronizationContext _synchronizationContext = SynchronizationContext.Current;

        public IpcCommandHandler(ILogHandler logHandler, Lazy<AppActivationHandler> appActivationHandler)
        {
            _logHandler = logHandler;
            _appActivationHandler = appActivationHandler;
        }

        /// <summary>
        /// An Activate hands its arguments, with the payload as the push, to the activation path;
        /// it is handled once the activation ran, and a failure goes back to the pipe's server.
        /// </summary>
        public Task<bool> HandleAsync(IpcCommand command, CancellationToken cancellationToken)
        {
            if (command.CommandType != IpcCommandType.Activate)
                return Task.FromResult(false);

            _logHandler.Debug($"Activated by a later start: argument '{command.Argument}', payload '{command.Payload}'");
            var options = new AppCommandLine().Parse(command.Argument.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries));
            if (!string.IsNullOrEmpty(command.Payload))
                options.PushCommand = command.Payload;
            var activated = new TaskCompletionSource<bool>();
            void Activate(object state)
            {
                try
                {
                    _appActivationHandler.Value.Activate(options);
                    activated.SetResult(true);
                }
                catch (Exception e)
                {
                    activated.SetException(e);
                }
            }

            if (_synchronizationContext == null)
                Activate(null);
            else
                _synchronizationContext.Post(Activate, null);
            return activated.Task;
        }
    }
}
