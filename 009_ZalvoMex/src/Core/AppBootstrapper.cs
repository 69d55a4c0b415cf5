using System;
using System.Linq;
using System.Net.NetworkInformation;
using Formula.Core.Handlers;
using Formula.Data.Launcher;
using Formula.Data.Models;
using Formula.Infrastructure.Logis;
using Formula.Infrastructure.Logis.Mappings;
using Formula.Infrastructure.Logis.Mappings.Definitions;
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
using ZalvoMex.Services.Game;
using ZalvoMex.Services.Logging;
using Formula.Updaters;
using ZalvoMex.Services.Install;
using ZalvoMex.Services.UpdateSystem;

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
            var fileConfigurationService = new FileConfigurationService(new FileConfigReader(AppDomain.CurrentDomain.BaseDirectory), logHandler);
            locator.RegisterConstant<IFileConfigurationService>(fileConfigurationService);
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
            var appSettingService = new AppSettingService(appSettingMapping, fileStorageService, logHandler, mapper);
            locator.RegisterConstant(appSettingService);
            locator.RegisterConstant<IUserSettingContext>(new UserSettingContext(appSettingService, new Manager<UserGameGroupSetting>()));
            var appSetting = new AppSetting(new ExtendedManager<BuildId, GameSetting>(), new AutorunSetting());
            locator.RegisterConstant(appSetting);

            // The game log: game events go to the Logis log server that LauncherAppConfig.json names.
            var corePropertyHandler = new CorePropertyHandlerService();
            locator.RegisterConstant<ICorePropertyHandler>(corePropertyHandler);
            var launcherAppConfig = fileConfigurationService.LoadLauncherAppConfig(executingOptions.ServiceNetwork, default(ServiceRegion)) ?? new LauncherAppConfig();
            var logisService = new LogisService(corePropertyHandler, new LogisMappingRegistry(LogisDefinitions), launcherAppConfig.LogisHost ?? string.Empty,
                                                GetOrCreateLauncherId(fileStorageService), GetMachineId(), false, VersionHelper.Version,
                                                launcherAppConfig.PublisherName ?? string.Empty, executingOptions.ServiceNetwork.ToString(),
                                                () => appSetting.IsInternetCafe, logisSendErrorAction: logHandler.WriteError);
            locator.RegisterConstant<ILogisService>(logisService);
            var logDHandler = new LogDHandler(logisService, logHandler);
            locator.RegisterConstant<ILogDHandler>(logDHandler);
            locator.RegisterLazySingleton<IGameLogger>(() => new GameLogger(Locator.Current.GetService<IAppsFlyerHandlerManager>(), Locator.Current.GetService<IGameUserContext>(), logDHandler, logHandler));

            // Issue 14: the native updater (a query session per game id, the updater manager and
            // factory), the update info checker, the install and download services.
            locator.RegisterConstant<IManager<Formula.Updaters.TinyUpdater>>(new Manager<Formula.Updaters.TinyUpdater>(gameId => new Formula.Updaters.TinyUpdater()));
            var tinyUpdaterManager = new UpdaterManagerFactory().Create();
            locator.RegisterConstant(tinyUpdaterManager);
            locator.RegisterConstant<IUpdaterManager>(tinyUpdaterManager);
            locator.RegisterConstant(new UpdaterFactory());
            var updateInfoChecker = new UpdateInfoChecker();
            locator.RegisterConstant<IUpdateInfoChecker>(updateInfoChecker);
            locator.RegisterConstant<IGameInstallService>(new GameInstallService(logHandler, updateInfoChecker));
            locator.RegisterConstant<IDownloadService>(new DownloadService(logHandler));
        }

        private static ILogisCategoryDefinition[] LogisDefinitions => new ILogisCategoryDefinition[]
        {
            new ActiveDefinition(), new ApiGateDefinition(), new DeactiveDefinition(), new ErrorDefinition(),
            new ErrorReportDefinition(), new ExceptionDefinition(), new GameDefinition(), new GameUpdateDefinition(),
            new LoginDefinition(), new MainDefinition(), new ModuleDefinition(), new PurpleOnDefinition(), new UpdateDefinition()
        };

        /// <summary>
        /// The launcher's id, made once and kept in the data folder.
        /// </summary>
        private static string GetOrCreateLauncherId(IFileStorageService fileStorageService)
        {
            const string launcherIdKey = "LauncherId";
            var launcherId = fileStorageService.Get(launcherIdKey);
            if (string.IsNullOrEmpty(launcherId))
            {
                launcherId = Guid.NewGuid().ToString();
                fileStorageService.Set(launcherIdKey, launcherId);
            }

            return launcherId;
        }

        /// <summary>
        /// The machine's id: the address of its first working network card that is not loopback.
        /// </summary>
        private static string GetMachineId()
        {
            return NetworkInterface.GetAllNetworkInterfaces()
                                   .Where(x => x.OperationalStatus == OperationalStatus.Up && x.NetworkInterfaceType != NetworkInterfaceType.Loopback)
                                   .Select(x => x.GetPhysicalAddress().ToString())
                                   .FirstOrDefault(x => x.Length > 0) ?? string.Empty;
        }
    }
}
