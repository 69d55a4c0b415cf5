using System;
using Formula.Services.Log.Handlers;
using Splat;
using ZalvoMex.Handlers;
using ZalvoMex.Infrastructure;
using ZalvoMex.Services;

namespace ZalvoMex.Core
{
    public class AppBootstrapper
    {
        private static readonly Type[] _cachedTypes;

        /// <summary>
        /// Registers the services, with their real dependencies, in Splat's locator; the views
        /// are registered apart from them.
        /// </summary>
        public static void RegisterServices(ILogHandler logHandler, IExecutingOptions executingOptions)
        {
            var locator = Locator.CurrentMutable;
            locator.RegisterConstant(logHandler);
            locator.RegisterConstant(executingOptions);
            locator.RegisterConstant<ILauncherActivatorFactory>(new LauncherActivatorFactory(logHandler));
            var ipcCommandHandler = new IpcCommandHandler(logHandler);
            locator.RegisterConstant<IIpcCommandHandler>(ipcCommandHandler);
            locator.RegisterConstant<IIpcService>(new IpcService(ipcCommandHandler, logHandler));
            locator.RegisterConstant(AppManager.Default);
        }
    }
}
