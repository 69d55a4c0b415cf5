/*
 * Creates a new LauncherActivator on each call, writing a debug entry through the injected log
 * handler first.
 */
using Formula.Services.Log.Handlers;

namespace ZalvoMex
{
    public partial class LauncherActivatorFactory : ILauncherActivatorFactory
    {
        private readonly ILogHandler _logHandler;

        public LauncherActivatorFactory(ILogHandler logHandler)
        {
            _logHandler = logHandler;
        }

        /// <inheritdoc />
        public LauncherActivator Create()
        {
            // Logged before construction, so the entry appears even if construction fails.
            _logHandler.Debug("LauncherActivator created");
            return new LauncherActivator();
        }
    }
}
