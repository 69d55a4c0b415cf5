using System;
using AutoMapper;
using Formula.Data.Game;
using Formula.Services.Log.Handlers;
using Formula.Storage;
using Splat;
using ZalvoMex.Common.Shared;
using ZalvoMex.Handlers;
using ZalvoMex.Helpers;
using ZalvoMex.Infrastructure;
using ZalvoMex.Managers;
using ZalvoMex.Models;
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

            // Settings, configuration and file storage: the data folder keeps the settings, the
            // configuration files stand beside the program.
            var fileStorageService = new FileStorageService(PurpleDirectoryHelper.RootPath);
            locator.RegisterConstant<IFileStorageService>(fileStorageService);
            locator.RegisterConstant<IAppConfigurationService>(new AppConfigurationService(AppDomain.CurrentDomain.BaseDirectory));
            locator.RegisterConstant<IFileConfigurationService>(new FileConfigurationService(new FileConfigReader(AppDomain.CurrentDomain.BaseDirectory), logHandler));
            var appSettingMapping = new AppSettingMappingBuilder()
                .Add(SettingDefaultValue.General)
                .Add(SettingDefaultValue.Alarm)
                .Add(SettingDefaultValue.Game)
                .Add(SettingDefaultValue.User)
                .Add(SettingDefaultValue.UserGameGroup)
                .Add(SettingDefaultValue.Controller)
                .Build();
            var mapper = new MapperConfiguration(config =>
            {
                foreach (var settingType in appSettingMapping.SettingTypes)
                    config.CreateMap(settingType, settingType);
            }).CreateMapper();
            locator.RegisterConstant(new AppSettingService(appSettingMapping, fileStorageService, logHandler, mapper));
            locator.RegisterConstant(new AppSetting(new ExtendedManager<BuildId, GameSetting>(), new AutorunSetting()));
        }
    }
}
