using System;
using Formula.Services.Log.Handlers;
using Splat;
using ZalvoMex.Handlers;
using ZalvoMex.Infrastructure;
using ZalvoMex.Managers;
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

            // Groundwork (issue 10): reload handler, scheduling, L10N, region settings, dimming, AppsFlyer, Purple data.
            // The code names no timer intervals; these are the launcher's own choice.
            var managerReloadHandler = new ManagerReloadHandler();
            locator.RegisterConstant<IManagerReloadHandler>(managerReloadHandler);
            locator.RegisterConstant<ISchedulingService>(new SchedulingService(logHandler, TimeSpan.FromMinutes(1), TimeSpan.FromHours(1), TimeSpan.FromMinutes(5)));
            locator.RegisterConstant<IL10NService>(new L10NService());
            locator.RegisterConstant<IRegionSettingService>(new RegionSettingService());
            locator.RegisterConstant<IDimmingNativeService>(new DimmingNativeService());
            locator.RegisterConstant<IAppsFlyerHandlerManager>(new AppsFlyerHandlerManager(new AppsFlyerHandler()));
            locator.RegisterConstant<IPurpleDataManager>(new PurpleDataManagerFactory(managerReloadHandler).Create());
        }
    }
}
