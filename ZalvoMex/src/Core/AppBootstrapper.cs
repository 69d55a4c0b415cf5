/*
 * Builds the program's service graph in Splat's locator. RegisterServices wires the services that
 * need no WPF or WinForms types. RegisterViews adds the navigation, menus, views and UI-thread
 * delegates, RegisterBrowserServices the Chromium browser services, and RegisterShellServices the
 * tray and notifications. Many services take Lazy wrappers or resolve others only when first
 * built, so registrations made by a later method still reach them. Several calls, though, resolve
 * services at once and need earlier registrations in place. RegisterServices has to run before the
 * other three, and RegisterShellServices builds the notification service, which looks up the
 * navigation context that RegisterViews registers.
 */
using System;
using System.Linq;
using System.Net.NetworkInformation;
using Formula.Controller;
using Formula.Controller.GamePads;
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
using ZalvoMex.Security;
using ZalvoMex.Services;
using ZalvoMex.Services.Game;
using ZalvoMex.Services.Logging;
using Formula.Core;
using Formula.Infrastructure.ApplicationInsights;
using Formula.Services.Platform.Services;
using ZalvoMex.Services.Notifications;
using ZalvoMex.Services.Script;
using ZalvoMex.Services.UpdateSystem;
using ZalvoMex.Services.WebService;
using ZalvoMex.Cef;
using ZalvoMex.Services.Agent;
using ZalvoMex.Services.SignIn;
using ZalvoMex.Services.PurpleOn;
using ZalvoMex.Models.GameUsers;
using Formula.View.Core;
using ZalvoMex.Services.Menu;
using Purple.Services.Menu.Constants;
using ZalvoMex.PolicyValidator;
using Formula.Updaters;
using ZalvoMex.Services.Install;
using ZalvoMex.Cef.CefHandlers;
using ZalvoMex.Messages;
using Formula.Utilities;
using ZalvoMex.Services.Dialog;
using ZalvoMex.ViewModels;
using Formula.Agents.Managers;
using Formula.Agents.PurpleBox;
using Formula.Agents.PurpleOn;
using Formula.InjectionServices.Loggers;
using Formula.Agents.PurpleOn.Models;
using ZalvoMex.Services.Modules;
using Formula.Data.Modules;
using System.Collections.Generic;

namespace ZalvoMex.Core
{
    /// <summary>
    /// All its methods are static and write to the one process-wide locator.
    /// </summary>
    public class AppBootstrapper
    {
        private static readonly Type[] _cachedTypes;

        /// <summary>
        /// Registers the services, with their real dependencies, in Splat's locator; the views
        /// are registered apart from them.
        /// </summary>
        public static void RegisterServices(ILogHandler logHandler, IExecutingOptions executingOptions)
        {
            // Registrations go through CurrentMutable while lookups use Locator.Current. Both
            // reach the same registrations, so a service registered a few lines up can already be
            // resolved.
            var locator = Locator.CurrentMutable;
            // RegisterConstant takes its type from the argument's static type, so these two
            // resolve as ILogHandler and IExecutingOptions.
            locator.RegisterConstant(logHandler);
            locator.RegisterConstant(executingOptions);
            // The activator factory gets the log handler directly and resolves nothing.
            locator.RegisterConstant<ILauncherActivatorFactory>(new LauncherActivatorFactory(logHandler));
            // AppActivationHandler is registered much further down and needs many services. The
            // Lazy defers its lookup until the IPC handler first reads it.
            var ipcCommandHandler = new IpcCommandHandler(logHandler, new Lazy<AppActivationHandler>(() => Locator.Current.GetService<AppActivationHandler>()));
            locator.RegisterConstant<IIpcCommandHandler>(ipcCommandHandler);
            // The IPC service gets the same handler instance that the locator returns for
            // IIpcCommandHandler.
            locator.RegisterConstant<IIpcService>(new IpcService(ipcCommandHandler, logHandler));
            // The LazyOf<AppManager> and GetService<AppManager> lookups further down find this
            // instance.
            locator.RegisterConstant(AppManager.Default);

            // The reload handler, scheduling, L10N, region settings, dimming, AppsFlyer, Purple data.
            // The code names no timer intervals; these are the launcher's own choice.
            var managerReloadHandler = new ManagerReloadHandler();
            // One reload handler is shared: the Purple data manager, the progress context manager
            // and the module processor manager are all built with this instance.
            locator.RegisterConstant<IManagerReloadHandler>(managerReloadHandler);
            locator.RegisterConstant<ISchedulingService>(new SchedulingService(logHandler, TimeSpan.FromMinutes(1), TimeSpan.FromHours(1), TimeSpan.FromMinutes(5)));
            // L10N and region settings are constants; NcContentService resolves the region service
            // a few dozen lines down.
            locator.RegisterConstant<IL10NService>(new L10NService());
            locator.RegisterConstant<IRegionSettingService>(new RegionSettingService());
            locator.RegisterConstant<IDimmingNativeService>(new DimmingNativeService());
            // The one dialog service of every service that asks or tells the user; its message box window is
            // opened by the view side (RegisterViews).
            locator.RegisterConstant<IDialogMessageService>(new DialogMessageService(
                new Lazy<Func<MessageBoxViewModel, System.Threading.Tasks.Task>>(() => Locator.Current.GetService<Func<MessageBoxViewModel, System.Threading.Tasks.Task>>())));
            // The AppsFlyer handler is made here and wrapped at once, so services reach it only
            // through the manager.
            locator.RegisterConstant<IAppsFlyerHandlerManager>(new AppsFlyerHandlerManager(new AppsFlyerHandler()));
            // The factory runs now, so the Purple data manager exists as soon as RegisterServices
            // returns.
            locator.RegisterConstant<IPurpleDataManager>(new PurpleDataManagerFactory(managerReloadHandler).Create());

            // Settings, configuration and file storage: the data folder keeps the settings, the
            // configuration files stand beside the program.
            var fileStorageService = new FileStorageService(PurpleDirectoryHelper.RootPath);
            // The one file storage instance. Settings, the launcher id, user records, menus,
            // characters, tooltips, A/B tests and the agent all get it.
            locator.RegisterConstant<IFileStorageService>(fileStorageService);
            // Rooted at the program's folder. The user-info encryption key and the launcher's
            // update settings are read back from it below.
            locator.RegisterConstant<IAppConfigurationService>(new AppConfigurationService(AppDomain.CurrentDomain.BaseDirectory));
            // Read at once, for LauncherAppConfig and ModuleConfig, before any service is built.
            // The gate and push factories get it as well.
            var fileConfigurationService = new FileConfigurationService(new FileConfigReader(AppDomain.CurrentDomain.BaseDirectory), logHandler);
            locator.RegisterConstant<IFileConfigurationService>(fileConfigurationService);
            // Six default groups become the setting types that AppSettingService handles and that
            // the mapper below maps.
            var appSettingMapping = new AppSettingMappingBuilder()
                .Add(SettingDefaultValue.General)
                .Add(SettingDefaultValue.Alarm)
                .Add(SettingDefaultValue.Game)
                .Add(SettingDefaultValue.User)
                .Add(SettingDefaultValue.UserGameGroup)
                .Add(SettingDefaultValue.Controller)
                .Build();
            // Each setting type maps onto itself, so AutoMapper can copy one settings object's
            // values onto another object of the same type.
            var mapper = new MapperConfiguration(config =>
            {
                foreach (var settingType in appSettingMapping.SettingTypes)
                    config.CreateMap(settingType, settingType);
            }).CreateMapper();
            // CreateMapper returns IMapper, so the mapper resolves as IMapper. SubUserController
            // gets it directly and the PurpleOn services through LazyOf<IMapper>.
            locator.RegisterConstant(mapper);
            // Reads the mapping, stores through the shared file storage and copies with the mapper
            // just made.
            var appSettingService = new AppSettingService(appSettingMapping, fileStorageService, logHandler, mapper);
            // Registered under the concrete AppSettingService type, the type the setting view
            // models resolve in RegisterViews.
            locator.RegisterConstant(appSettingService);
            // The user setting context stands on the app setting service and a new manager of game
            // group settings. UserContext.Initialize and the default game selector read it.
            locator.RegisterConstant<IUserSettingContext>(new UserSettingContext(appSettingService, new Manager<UserGameGroupSetting>()));
            // Built from new managers. The Logis service, the setting processor and the internet
            // cafe handler all read this one instance.
            var appSetting = new AppSetting(new ExtendedManager<BuildId, GameSetting>(), new AutorunSetting());
            locator.RegisterConstant(appSetting);

            // The game log: game events go to the Logis log server that LauncherAppConfig.json names.
            var corePropertyHandler = new CorePropertyHandlerService();
            // Shared by the Logis service, the gates, the agent, the game jobs and the self-update
            // processor.
            locator.RegisterConstant<ICorePropertyHandler>(corePropertyHandler);
            // The region passed is the enum's default value. A missing file gives an empty config,
            // and each host read with ?? falls back to an empty string, so startup goes on without
            // it.
            var launcherAppConfig = fileConfigurationService.LoadLauncherAppConfig(executingOptions.ServiceNetwork, default(ServiceRegion)) ?? new LauncherAppConfig();
            // Arguments in order: the property handler, the mappings of the categories in
            // LogisDefinitions, the host, the launcher id read or made now, the machine id, a
            // fixed false, the program's version, the publisher, the network's name. The internet
            // cafe flag is passed as a delegate rather than a value, so the service can read it
            // after it changes.
            var logisService = new LogisService(corePropertyHandler, new LogisMappingRegistry(LogisDefinitions), launcherAppConfig.LogisHost ?? string.Empty,
                                                GetOrCreateLauncherId(fileStorageService), GetMachineId(), false, VersionHelper.Version,
                                                launcherAppConfig.PublisherName ?? string.Empty, executingOptions.ServiceNetwork.ToString(),
                                                () => appSetting.IsInternetCafe, logisSendErrorAction: logHandler.WriteError);
            locator.RegisterConstant<ILogisService>(logisService);
            // One LogD handler over the Logis service. The game logger, the reserved install, the
            // game jobs and the menu click handler get this instance.
            var logDHandler = new LogDHandler(logisService, logHandler);
            locator.RegisterConstant<ILogDHandler>(logDHandler);
            // Built at first use, when the game user context and AppsFlyer manager it resolves can
            // be built in turn.
            locator.RegisterLazySingleton<IGameLogger>(() => new GameLogger(Locator.Current.GetService<IAppsFlyerHandlerManager>(), Locator.Current.GetService<IGameUserContext>(), logDHandler, logHandler));

            // The platform client. Gates and the signed-in client are made per sign-in on the hosts LauncherAppConfig.json
            // names; the user's service container (content, partner data, MAP log, push over Lime) follows the signed-in gate.
            // 005's latency measuring resolves the log and Application Insights from here.
            locator.RegisterConstant<ILogger>(new ActionLogger((message, level) => WriteLog(logHandler, message, level),
                                                               (message, type, level) => WriteLog(logHandler, message, level),
                                                               (exception, message, level) => WriteLog(logHandler, $"{message} {exception}", level),
                                                               (exception, message, type, level) => WriteLog(logHandler, $"{message} {exception}", level)));
            // Gets an empty connection string when the config names none.
            locator.RegisterConstant<IAppInsights>(new AppInsights(launcherAppConfig.AppInsightsConnectionString ?? string.Empty));
            // One gate factory, used by the free API service, the OAuth service's API gate and
            // both sign-in services.
            var gateFactory = new GateFactory(corePropertyHandler, logHandler, fileConfigurationService, executingOptions);
            locator.RegisterConstant<IGateFactory>(gateFactory);
            // The MAP logger factory is shared by the free API service and the app service
            // container.
            var mapLoggerFactory = new MapLoggerFactory(new DeviceInfoExceptionHandler(logHandler), logHandler);
            locator.RegisterConstant<IMapLoggerFactory>(mapLoggerFactory);
            locator.RegisterConstant<INcMaintenanceServiceFactory>(new NcMaintenanceServiceFactory(logHandler));
            // Built over the gate factory and the MAP logger factory. Maintenance, role checks and
            // A/B tests resolve it.
            locator.RegisterConstant<IFreeApiService>(new FreeApiService(gateFactory, mapLoggerFactory));
            var systemPushMessageService = new SystemPushMessageService(logHandler);
            locator.RegisterConstant<ISystemPushMessageService>(systemPushMessageService);
            // Built with the system push message service registered just above. The notification
            // service and the update services get that same push service.
            var mobilePushFactory = new MobilePushFactory(logHandler, fileConfigurationService, executingOptions, systemPushMessageService);
            locator.RegisterConstant<IMobilePushFactory>(mobilePushFactory);
            // The activation processor wraps the log handler and goes, with the factories above,
            // into the app service container.
            var logHandlerProcessor = new ActivationProcessor<ILogHandler>(logHandler);
            locator.RegisterConstant<IActivationProcessor<ILogHandler>>(logHandlerProcessor);
            // The container gets the instances registered above. Content, terms, games, menus,
            // sync and PurpleOn services resolve it.
            var appServiceContainer = new AppServiceContainer(logHandler, logHandlerProcessor, mapLoggerFactory, mobilePushFactory);
            locator.RegisterConstant<IAppServiceContainer>(appServiceContainer);
            // Resolves IRegionSettingService now, which works only because it was registered
            // earlier in this method.
            locator.RegisterConstant<INcContentService>(new NcContentService(appServiceContainer, logHandler, Locator.Current.GetService<IRegionSettingService>()));
            // Both dependencies are Lazy and resolved at first use, although both are already
            // registered by now.
            var termsConfigManager = new TermsConfigManager(new Lazy<IAppServiceContainer>(() => Locator.Current.GetService<IAppServiceContainer>()),
                                                            new Lazy<ILogHandler>(() => Locator.Current.GetService<ILogHandler>()));
            locator.RegisterConstant<ITermsConfigManager>(termsConfigManager);
            // CreateApiGate runs once, here, and the OAuth service gets that one gate.
            var ncIdOAuthService = new NcIdOAuthService(gateFactory.CreateApiGate());
            locator.RegisterConstant<INcIdOAuthService>(ncIdOAuthService);
            // The last argument is a factory. GameEulaViewModel is registered with Register, so
            // each call of it makes a new view model.
            locator.RegisterLazySingleton<INcClientFactory>(() => new NcClientFactory(fileStorageService, logHandler, Locator.Current.GetService<IGameInfoManager>(),
                                                                                      Locator.Current.GetService<IGameDataService>(), ncIdOAuthService, termsConfigManager,
                                                                                      Locator.Current.GetService<INavigateService>(), () => Locator.Current.GetService<GameEulaViewModel>()));

            // Web contents and the browser; the game folder's install and uninstall scripts.
            locator.RegisterLazySingleton<IPurpleScriptService>(() => new PurpleScriptService(Locator.Current.GetService<IUpdateInfoChecker>(), logHandler));
            // Registered under its concrete type. MainSignInService, the sign-in and sign-up web
            // controllers and RegisterBrowserServices resolve it that way.
            locator.RegisterConstant(new WebContentsProvider(launcherAppConfig.WebHost, logHandler));
            // The language controller takes no arguments; it finds its own services through the
            // locator.
            locator.RegisterLazySingleton<IAppLanguageController>(() => new AppLanguageController());

            // The saved user records, encrypted with the key that PurpleDome.config
            // holds (the code has none; a start that finds none makes one and keeps it there).
            const string encryptKeyName = "UserInfoEncryptKey";
            // Resolved at once rather than at first use, so it has to be registered above, as it
            // is.
            var appConfiguration = Locator.Current.GetService<IAppConfigurationService>();
            var encryptKey = appConfiguration.Get(encryptKeyName);
            // A null or empty stored key makes a new one. Guid format N gives 32 hex digits with
            // no hyphens, and the key is saved before it is used.
            if (string.IsNullOrEmpty(encryptKey))
                appConfiguration.Save(encryptKeyName, encryptKey = Guid.NewGuid().ToString("N"));
            // Runs before the user record repository and its services are made; the old key goes
            // alongside the current one.
            UserInformationCryptHelper.SetKeys(encryptKey, appConfiguration.Get("UserInfoOldEncryptKey"));
            // One repository for both the main and the sub user records, and for the restart
            // sign-in info.
            var userInfoRepository = new UserInfoRepository(logHandler, fileStorageService);
            locator.RegisterConstant<IUserInfoRepository>(userInfoRepository);
            // The cap on saved main accounts is the launcher's own choice: the code names none.
            locator.RegisterConstant<IMainUserInfoService>(new MainUserInfoService(logHandler, userInfoRepository, 5));
            // Sub-user records share the repository with the main accounts.
            locator.RegisterConstant<ISubUserInfoService>(new SubUserInfoService(logHandler, userInfoRepository));
            // The role switches ask the platform without a session, through IFreeApiService.
            locator.RegisterLazySingleton(() => new MaintenanceRoleCheckHandler(Locator.Current.GetService<IFreeApiService>(), logHandler));
            // Its role options come from the maintenance role check handler. That handler is a
            // lazy singleton under its concrete type, and RegisterShellServices also resolves it
            // for the tray.
            locator.RegisterLazySingleton<IRoleOptionProvider>(() => new RoleOptionProvider(Locator.Current.GetService<MaintenanceRoleCheckHandler>()));

            // Each sign-in makes its own gates on the settings' hosts. The web sign-in page
            // (ISignInWebViewController), the sign-up, the navigation, PurpleOn and the games' contexts come from
            // their areas, resolved at first use; a token given with --auto-login signs in through the token step.
            var userInfoFactory = new UserInfoFactory();
            // The user info factory and the sign-in workflow factory are each one instance, passed
            // to both the main and the sub sign-in services.
            locator.RegisterConstant<IUserInfoFactory>(userInfoFactory);
            var signInWorkflowFactory = new SignInWorkflowFactory();
            locator.RegisterConstant<ISignInWorkflowFactory>(signInWorkflowFactory);
            // Restart sign-in info is stored through the same user record repository.
            locator.RegisterConstant<IRestartSignInInfoService>(new RestartSignInInfoService(logHandler, userInfoRepository));
            // A lazy singleton under its concrete type. The sign-in shell, the sign-in steps and
            // the integrated shell resolve MainSignInService by that type.
            locator.RegisterLazySingleton(() => new MainSignInService(gateFactory, Locator.Current.GetService<ISignInWebViewController>(), signInWorkflowFactory,
                                                                      Locator.Current.GetService<ISignUpService>(), Locator.Current.GetService<IMainUserInfoService>(),
                                                                      userInfoFactory, logHandler, new MainSignInValidator(logHandler, Locator.Current.GetService<INavigateService>()),
                                                                      Locator.Current.GetService<INcClientFactory>(), Locator.Current.GetService<WebContentsProvider>()));
            // Unlike the main sign-in, it gets the game context, the game user provider and the
            // game user context, and no web contents provider.
            locator.RegisterLazySingleton(() => new SubSignInService(gateFactory, Locator.Current.GetService<ISignInWebViewController>(), signInWorkflowFactory,
                                                                     Locator.Current.GetService<ISignUpService>(), Locator.Current.GetService<ISubUserInfoService>(),
                                                                     userInfoFactory, logHandler, Locator.Current.GetService<IGameContext>(),
                                                                     Locator.Current.GetService<IGameUserProvider>(), Locator.Current.GetService<INcClientFactory>(),
                                                                     new SubSignInValidator(logHandler, Locator.Current.GetService<INavigateService>(), Locator.Current.GetService<IGameUserContext>())));
            // The A/B test service resolves the free API service when first built.
            locator.RegisterLazySingleton<IAbTestService>(() => new AbTestService(Locator.Current.GetService<IFreeApiService>(), fileStorageService, logHandler));
            // A token from AutoLogin becomes sign-in info with three default values and true. With
            // no token, the token step receives null.
            var tokenSignInInfo = string.IsNullOrEmpty(executingOptions.AutoLogin) ? null : new TokenSignInInfo(executingOptions.AutoLogin, null, default, default, default, true);
            // The router holds its three steps as Lazy values, so a step, and whatever it
            // resolves, is built only when the router first reads it.
            locator.RegisterLazySingleton(() => new SignInRouter(
                new Lazy<SessionSignInStep>(() => new SessionSignInStep(Locator.Current.GetService<INavigateService>(), Locator.Current.GetService<IPurpleOnService>(),
                                                                        Locator.Current.GetService<MainSignInService>(), logHandler, Locator.Current.GetService<IMainUserInfoService>())),
                new Lazy<TokenSignInStep>(() => new TokenSignInStep(Locator.Current.GetService<INavigateService>(), Locator.Current.GetService<IPurpleOnService>(),
                                                                    Locator.Current.GetService<MainSignInService>(), logHandler, tokenSignInInfo, "np")),
                new Lazy<RestartSignInStep>(() => new RestartSignInStep(Locator.Current.GetService<INavigateService>(), Locator.Current.GetService<IPurpleOnService>(),
                                                                        Locator.Current.GetService<MainSignInService>(), logHandler, Locator.Current.GetService<IRestartSignInInfoService>()))));
            // Games data (the catalogue, game info, the game context), the user's games, menus and navigation.
            var gameInfoManager = new GameInfoManager();
            // One game info manager, passed directly to most game services below instead of being
            // resolved.
            locator.RegisterConstant<IGameInfoManager>(gameInfoManager);
            // Both checkers are Lazy. The game checker resolves IGameInfoService itself, so
            // resolving it eagerly here would loop.
            locator.RegisterLazySingleton<IGameInfoService>(() => new GameInfoService(new Lazy<IUpdateInfoChecker>(() => Locator.Current.GetService<IUpdateInfoChecker>()),
                                                                                      new Lazy<IGameChecker>(() => Locator.Current.GetService<IGameChecker>())));
            // Gets the LauncherAppConfig loaded above and the app setting service.
            locator.RegisterLazySingleton(() => new GameInfoFactory(gameInfoManager, Locator.Current.GetService<IGameInfoService>(), logHandler, appSettingService, launcherAppConfig));
            // The default game selector reads the user setting context registered near the top.
            locator.RegisterLazySingleton<IDefaultGameInfoSelector>(() => new DefaultGameInfoSelector(Locator.Current.GetService<IUserSettingContext>()));
            // The context gets a new load state tracker. As a lazy singleton, that means one
            // tracker.
            locator.RegisterLazySingleton<IGameContext>(() => new GameContext(Locator.Current.GetService<IDefaultGameInfoSelector>(), new GameGroupLoadStateTracker(logHandler)));
            // Resolves the game user provider and the sub-user controller when first built. The
            // controller takes the game user context only as a Lazy, which breaks the cycle.
            locator.RegisterLazySingleton<IGameUserContext>(() => new GameUserContext(Locator.Current.GetService<IGameUserProvider>(), logHandler, Locator.Current.GetService<ISubUserController>()));
            // My games are kept over the game info manager and the app service container.
            locator.RegisterLazySingleton<IMyGameService>(() => new MyGameService(gameInfoManager, logHandler, Locator.Current.GetService<IAppServiceContainer>()));
            // Most cyclic partners are Lazy here. GamePlayManager resolves IGameDataService
            // directly, so this service can take IGamePlayManager only as a Lazy, or building
            // either would loop.
            locator.RegisterLazySingleton<IGameDataService>(() => new GameDataService(
                Locator.Current.GetService<IAppsFlyerHandlerManager>(), Locator.Current.GetService<IMaintenanceHandler>(), Locator.Current.GetService<IProgressContextManager>(),
                Locator.Current.GetService<IMyGameService>(), Locator.Current.GetService<IMenuBadgeService>(), new Lazy<IGamePlayManager>(() => Locator.Current.GetService<IGamePlayManager>()),
                new Lazy<IRoleOptionProvider>(() => Locator.Current.GetService<IRoleOptionProvider>()), Locator.Current.GetService<GameInfoFactory>(), gameInfoManager,
                Locator.Current.GetService<IGameMenuProvider>(), new Lazy<IGameContext>(() => Locator.Current.GetService<IGameContext>()),
                new Lazy<IGameUserContext>(() => Locator.Current.GetService<IGameUserContext>()), new Lazy<ILogHandler>(() => Locator.Current.GetService<ILogHandler>()),
                Locator.Current.GetService<INavigationViewContext>(), new Lazy<IAppServiceContainer>(() => Locator.Current.GetService<IAppServiceContainer>())));
            // Resolves GameAutoService by its concrete type. It and the other services are built
            // when the request service is first needed.
            locator.RegisterLazySingleton<IGameRequestService>(() => new GameRequestService(Locator.Current.GetService<GameAutoService>(),
                Locator.Current.GetService<IGamePlayManager>(), Locator.Current.GetService<IGameContext>(), Locator.Current.GetService<IIdentificationService>(),
                logHandler, gameInfoManager, Locator.Current.GetService<IGameDataService>(), Locator.Current.GetService<ISubUserController>(),
                Locator.Current.GetService<IUserSettingContext>()));
            // Menus, special tooltips and game characters each get the shared file storage.
            locator.RegisterLazySingleton<IMenuStorageService>(() => new MenuStorageService(fileStorageService, logHandler));
            // A constant over the game info manager.
            locator.RegisterConstant<ILogPropsBuildHandler>(new LogPropsBuildHandler(gameInfoManager));
            locator.RegisterLazySingleton<ISpecialTooltipService>(() => new SpecialTooltipService(logHandler, fileStorageService));
            locator.RegisterLazySingleton<IGameUserCharacterHandler>(() => new GameUserCharacterHandler(gameInfoManager, logHandler));
            locator.RegisterLazySingleton<IGameCharacterManager>(() => new GameCharacterManager(logHandler, fileStorageService));
            // Gets the scheduling service registered above and the play manager, which it resolves
            // at first use.
            locator.RegisterLazySingleton<IGameStatusRefreshService>(() => new GameStatusRefreshService(Locator.Current.GetService<IGamePlayManager>(), logHandler,
                                                                                                        Locator.Current.GetService<ISchedulingService>(), gameInfoManager));

            // Notifications, game pads, front views, splash router. The tray and the toast
            // pop-ups touch WinForms and WPF: RegisterShellServices.
            locator.RegisterLazySingleton<INotificationService>(() => new NotificationService(Locator.Current.GetService<IDimmingNativeService>(), logHandler,
                Locator.Current.GetService<IGameInfoManager>(), Locator.Current.GetService<INavigationViewContext>(), Locator.Current.GetService<ISystemPushMessageService>(),
                Locator.Current.GetService<ISystemTrayService>(), new NotificationSetting(appSettingService)));
            // The pad handler is made once, and the pad service wraps that same handler.
            var gamePadHandler = new GamePadHandler();
            locator.RegisterConstant<IGamePadHandler>(gamePadHandler);
            locator.RegisterConstant<IGamePadService>(new GamePadService(gamePadHandler, logHandler));
            // Resolves the app service container, the menu storage and the game info manager when
            // first built.
            locator.RegisterLazySingleton<INewPostInquiryService>(() => new NewPostInquiryService(Locator.Current.GetService<IAppServiceContainer>(),
                Locator.Current.GetService<IMenuStorageService>(), Locator.Current.GetService<IGameInfoManager>()));
            // The code names no period for the chat bot's badge; a minute is the launcher's own choice.
            locator.RegisterLazySingleton<ICustomerChatBotService>(() => new CustomerChatBotService(Locator.Current.GetService<IAppServiceContainer>(), logHandler,
                                                                                                    TimeSpan.FromMinutes(1).TotalMilliseconds));
            // A constant that takes only the log handler.
            locator.RegisterConstant<IFrontViewController>(new FrontViewController(logHandler));
            // Both lookups are Lazy. The navigate service is registered further down, and the
            // router is a constant built now.
            locator.RegisterConstant<ISplashRouter>(new SplashRouter(new Lazy<IAppConfigurationService>(() => Locator.Current.GetService<IAppConfigurationService>()),
                                                                     new Lazy<INavigateService>(() => Locator.Current.GetService<INavigateService>())));

            // The native updater (a query session per game id, the updater manager and
            // factory), the update info checker, the install and download services.
            locator.RegisterConstant<IManager<Formula.Updaters.TinyUpdater>>(new Manager<Formula.Updaters.TinyUpdater>(gameId => new Formula.Updaters.TinyUpdater()));
            // The factory makes the updater manager now. It is registered twice, under its own
            // type and under IUpdaterManager, so both lookups return this one instance.
            var tinyUpdaterManager = new UpdaterManagerFactory().Create();
            locator.RegisterConstant(tinyUpdaterManager);
            locator.RegisterConstant<IUpdaterManager>(tinyUpdaterManager);
            // The updater factory is a constant under its concrete type.
            locator.RegisterConstant(new UpdaterFactory());
            var updateInfoChecker = new UpdateInfoChecker();
            // One update info checker, given directly to the install service, the game checker,
            // the play validator, the game arguments and the game run service.
            locator.RegisterConstant<IUpdateInfoChecker>(updateInfoChecker);
            // The install service is a constant over the log and the update info checker.
            locator.RegisterConstant<IGameInstallService>(new GameInstallService(logHandler, updateInfoChecker));
            // The play monitor, the agent and the uninstall registry come with the game jobs and the agent.
            locator.RegisterLazySingleton<IGameChecker>(() => new GameChecker(Locator.Current.GetService<IGamePlayMonitor>(), logHandler, Locator.Current.GetService<IPurpleZoneAgentService>(),
                Locator.Current.GetService<IGameUninstallRegistryService>(), Locator.Current.GetService<IGameInfoService>(), Locator.Current.GetService<IAppServiceContainer>(), updateInfoChecker,
                new Lazy<IProgressContextManager>(() => Locator.Current.GetService<IProgressContextManager>()), new Lazy<ZalvoMex.Services.UpdateCenter.IUpdateCenterTaskHandler>(() => Locator.Current.GetService<ZalvoMex.Services.UpdateCenter.IUpdateCenterTaskHandler>())));
            // Resolves the game checker and the game info manager on its first build.
            locator.RegisterLazySingleton<IGameSettingStorageService>(() => new GameSettingStorageService(fileStorageService, Locator.Current.GetService<IGameChecker>(), Locator.Current.GetService<IGameInfoManager>()));
            // The download service is a constant; the terms files and requirement downloads
            // resolve it.
            locator.RegisterConstant<IDownloadService>(new DownloadService(logHandler));

            // The controllers open their pages in the web form's window, which the view side
            // makes (IWebformPresenter); the pages' ends come back through the browser's scheme handler factory.
            locator.RegisterConstant<ILogHandlerProvider>(new LogHandlerProvider(logHandler));
            // Resolves the web form presenter when the controller is first built, which needs
            // RegisterBrowserServices to have run by then. The preload service stays Lazy.
            locator.RegisterLazySingleton(() => new SignInWebViewController(logHandler, Locator.Current.GetService<IWebformPresenter>(), Locator.Current.GetService<WebContentsProvider>(),
                                                                            new Lazy<SignInWebPreloadService>(() => Locator.Current.GetService<SignInWebPreloadService>())));
            // Forwards to the concrete singleton, so the interface and the concrete type give one
            // controller. The scheme handler callback completes that same instance.
            locator.RegisterLazySingleton<ISignInWebViewController>(() => Locator.Current.GetService<SignInWebViewController>());
            // The sign-up controller is a concrete lazy singleton that resolves the web form
            // presenter and the contents provider.
            locator.RegisterLazySingleton(() => new SignUpWebViewController(logHandler, Locator.Current.GetService<IWebformPresenter>(), Locator.Current.GetService<WebContentsProvider>()));
            // The sign-up service goes through the sign-up controller singleton, the one the
            // scheme handler completes.
            locator.RegisterLazySingleton<ISignUpService>(() => new SignUpService(logHandler, Locator.Current.GetService<SignUpWebViewController>()));
            // The identification controller needs only the web form presenter.
            locator.RegisterLazySingleton(() => new IdentificationWebViewController(logHandler, Locator.Current.GetService<IWebformPresenter>()));
            // Each callback resolves its controller at the moment a page ends and completes it
            // with a result message. The sign-in callback carries the two tokens, the error code
            // and the ignore flag.
            locator.RegisterLazySingleton(() => new SchemeHandlerFactory(
                (loginToken, authnToken, errorCode, ignoreError) => Locator.Current.GetService<SignInWebViewController>().Complete(new SignInResultMessage(loginToken, authnToken, errorCode, ignoreError)),
                () => Locator.Current.GetService<SignUpWebViewController>().Complete(new AuthResultMessageBase()),
                () => Locator.Current.GetService<IdentificationWebViewController>().Complete(new IdentificationResultMessage())));

            // The menu badges, over the navigation that RegisterViews registers; the game users' service states.
            locator.RegisterLazySingleton<IMenuBadgeService>(() => new MenuBadgeService(Locator.Current.GetService<INavigationViewContext>()));
            // Resolves the game user context at first use.
            locator.RegisterLazySingleton<IGameUserStateHandler>(() => new GameUserStateHandler(Locator.Current.GetService<IGameUserContext>()));

            // The screen lock's state, shared by its view model and whoever locks.
            locator.RegisterConstant(new ZalvoMex.Services.ContextSupplier.ScreenLockContext());
            // The game users of the signed-in users (multi-play) and the sub-users' controller, which tells
            // the agent a game's sub-users.
            locator.RegisterLazySingleton<IGameUserProvider>(() => new GameUserProvider(logHandler, Locator.Current.GetService<IGameInfoManager>(),
                new Lazy<ISubUserController>(() => Locator.Current.GetService<ISubUserController>()),
                new Lazy<IGameUserCharacterHandler>(() => Locator.Current.GetService<IGameUserCharacterHandler>()),
                new Lazy<IGameCharacterManager>(() => Locator.Current.GetService<IGameCharacterManager>())));
            // Every link back to the game user and game contexts, the agent and the sub-user
            // records is Lazy. The game info manager is resolved as soon as the controller is
            // built.
            locator.RegisterLazySingleton<ISubUserController>(() => new SubUserController(new Lazy<IGameUserContext>(() => Locator.Current.GetService<IGameUserContext>()),
                new Lazy<IGameContext>(() => Locator.Current.GetService<IGameContext>()), Locator.Current.GetService<IGameInfoManager>(),
                new Lazy<IPurpleZoneAgentService>(() => Locator.Current.GetService<IPurpleZoneAgentService>()),
                new Lazy<ISubUserInfoService>(() => Locator.Current.GetService<ISubUserInfoService>()), logHandler, mapper));
            // Resolving ISubUserController here builds that lazy singleton now, so every service
            // it resolves directly has to be registered already. The user setting context was
            // registered near the top.
            UserContext.Initialize(appServiceContainer, Locator.Current.GetService<ISubUserController>(), Locator.Current.GetService<IUserSettingContext>());
            // The activation path (a later start's arguments over the pipe) and the shells' view models.
            Lazy<T> LazyOf<T>() => new Lazy<T>(() => Locator.Current.GetService<T>());
            // Every argument is Lazy, so building the handler resolves nothing; each service is
            // looked up on its first use.
            locator.RegisterLazySingleton(() => new AppActivationHandler(LazyOf<IAppConfigurationService>(), LazyOf<IAppLanguageController>(), LazyOf<IFileStorageService>(),
                LazyOf<IFreeApiService>(), LazyOf<IRoleOptionProvider>(), LazyOf<IIpcService>(), LazyOf<ILogHandler>(), LazyOf<ISystemTrayService>(), LazyOf<AppManager>(),
                LazyOf<IEntryFlowNavigator>(), LazyOf<IGameInfoManager>(), LazyOf<IGameRequestService>(), LazyOf<INavigationViewContext>(), LazyOf<IPurpleOnService>()));
            // The settings' work on the app: the close button, a game's start and close (the tray is the view side's).
            locator.RegisterLazySingleton(() => new AppSettingProcessor(AppManager.Default, appSetting, Locator.Current.GetService<IDialogMessageService>(), logHandler,
                Locator.Current.GetService<ISystemTrayService>(), Locator.Current.GetService<IGameUserContext>(), Locator.Current.GetService<IGamePlayMonitor>(), gameInfoManager));
            // The menu after the sign-in: the start's entry, else the default menu, over the navigation of the view side.
            locator.RegisterLazySingleton<IEntryFlowNavigator>(() => new EntryFlowNavigator(Locator.Current.GetService<IGameChecker>(), Locator.Current.GetService<IGameContext>(),
                gameInfoManager, Locator.Current.GetService<IMyGameService>(), Locator.Current.GetService<INavigationViewContext>()));
            // Both menu handlers are built at first use. The entry handler resolves the entry flow
            // navigator and the request service then.
            locator.RegisterLazySingleton<IEntryMenuHandler>(() => new EntryMenuHandler(Locator.Current.GetService<IEntryFlowNavigator>(), gameInfoManager,
                Locator.Current.GetService<INavigationViewContext>(), Locator.Current.GetService<IGameRequestService>()));
            // The default menu handler resolves the game checker, my games and the navigation when
            // first built.
            locator.RegisterLazySingleton<IDefaultMenuHandler>(() => new DefaultMenuHandler(Locator.Current.GetService<IGameChecker>(), gameInfoManager,
                Locator.Current.GetService<IMyGameService>(), Locator.Current.GetService<INavigationViewContext>()));
            // Each phase of the shell gets a new shell view model. AppSettingProcessor, the sign-in page's preload
            // (with the browser services), UpdateServiceStarter, the menus and navigation come
            // from the locator at first use.
            locator.Register(() => new SplashShellViewModel(Locator.Current.GetService<SignInRouter>(), executingOptions, Locator.Current.GetService<ISplashRouter>()));
            // Register, not a singleton: every lookup makes a new shell view model, as for the
            // other shells here.
            locator.Register(() => new SignInShellViewModel(Locator.Current.GetService<MainSignInService>()));
            // The guide shell needs no services.
            locator.Register(() => new GuideShellViewModel());
            // Each account list gets the main user info service and the dialog service.
            locator.Register(() => new AccountListViewModel(Locator.Current.GetService<IMainUserInfoService>(), Locator.Current.GetService<IDialogMessageService>()));
            // All but two arguments are Lazy. The tutorial and adorner host view models are
            // resolved as the main shell is made: a new tutorial each time, and the single adorner
            // host.
            locator.Register(() => new MainShellViewModel(LazyOf<AppManager>(), LazyOf<IChangeAccountHandler>(), LazyOf<ChromiumWebBrowserManager>(),
                LazyOf<IDialogMessageService>(), LazyOf<IDimmingNativeService>(), LazyOf<IGameDataService>(), LazyOf<IGameRequestService>(), LazyOf<ILogHandler>(),
                LazyOf<IMenuController>(), LazyOf<INavigationViewContext>(), LazyOf<INotificationService>(), LazyOf<UpdateServiceStarter>(),
                LazyOf<IWebContentsController>(), LazyOf<IWindowsNotificationService>(), LazyOf<IFrontViewController>(), Locator.Current.GetService<TutorialViewModel>(),
                LazyOf<AppSetting>(), LazyOf<IGamePadService>(), Locator.Current.GetService<AdornerContentHostViewModel>(), LazyOf<IEntryMenuHandler>(),
                LazyOf<IDefaultMenuHandler>()));
            // The tutorial, made for each main shell; the kept flag in the file storage shows it once.
            locator.Register(() => new TutorialViewModel(logHandler, Locator.Current.GetService<INavigationViewContext>(), fileStorageService));
            // Holds factories for the four phase shells. Each call makes a new view model, since
            // they are registered with Register. The setting processor, the preload and the
            // sign-in service stay Lazy.
            locator.RegisterLazySingleton(() => new IntegratedShellViewModel(() => Locator.Current.GetService<SplashShellViewModel>(),
                () => Locator.Current.GetService<SignInShellViewModel>(), () => Locator.Current.GetService<GuideShellViewModel>(),
                () => Locator.Current.GetService<MainShellViewModel>(), LazyOf<AppSettingProcessor>(), LazyOf<SignInWebPreloadService>(), LazyOf<MainSignInService>()));
            // The main shell's account changes go to the shell that switches the phases.
            locator.Register<IChangeAccountHandler>(() => Locator.Current.GetService<IntegratedShellViewModel>());
            // The screens that the navigation's menus lead to, by the type the menu names (those free of WPF types;
            // the others with the views).
            locator.Register(() => new MyGameViewModel(LazyOf<IWebContentsController>(), LazyOf<IGameContext>(), LazyOf<IGameDataService>(), LazyOf<INavigationViewContext>(),
                LazyOf<IMyGameService>(), LazyOf<IGameInfoManager>(), LazyOf<ILogHandler>(), LazyOf<LanguageChangedHandler>(), LazyOf<IGameUninstallController>()));
            // The game list screens take Lazy services, and each lookup makes a new view model.
            locator.Register(() => new AllGameViewModel(LazyOf<INcContentService>(), LazyOf<IWebContentsController>(), LazyOf<IGameDataService>()));
            // The installed games screen needs only the uninstall controller, lazily.
            locator.Register(() => new InstalledGameViewModel(LazyOf<IGameUninstallController>()));
            // The notification web screen is tied to the notice menu id.
            locator.Register(() => new NotificationWebViewModel(MenuIds.Notice));
            // The navigation between the shell's phases, shown where the view side's window follows them.
            locator.RegisterLazySingleton<INavigateService>(() => new NavigateService(LazyOf<IntegratedShellViewModel>(), LazyOf<Action<Action>>(), LazyOf<IAdornerContentHostViewModel>()));
            // The adorner host over the main shell, which shows the screens the navigation opens over it, and the
            // install options that the game progress's install button opens there.
            locator.RegisterLazySingleton(() => new AdornerContentHostViewModel(Locator.Current.GetService<INavigateService>()));
            // Forwards to the single adorner host. Register only reruns the lookup, so every
            // resolver gets the same instance.
            locator.Register<IAdornerContentHostViewModel>(() => Locator.Current.GetService<AdornerContentHostViewModel>());
            // A new options view model for each lookup, with the navigate and install services
            // resolved at that time.
            locator.Register(() => new GameInstallationOptionsViewModel(Locator.Current.GetService<INavigateService>(), Locator.Current.GetService<IGameInstallService>()));
            // The game terms screen, which a user's terms consent shows there, with the documents of the platform's terms configuration.
            locator.RegisterLazySingleton<ITermsFileManager>(() => new TermsFileManager(logHandler, Locator.Current.GetService<IDownloadService>(), termsConfigManager));
            // A new EULA view model for each lookup, which the factory given to NcClientFactory
            // relies on.
            locator.Register(() => new GameEulaViewModel(Locator.Current.GetService<INavigateService>(), Locator.Current.GetService<ITermsFileManager>(), logHandler));
            // The navigation view's menu click handlers.
            locator.Register<IMenuClickHandler>(() => new PurpleHomeSubMenuClickHandler(gameInfoManager, logDHandler));
            // Game jobs. The pipeline runs each channel's jobs one at a time, per build; the builder factory makes
            // each job's processor anew from here (Register, not a singleton). The update center's supplier, the game user
            // context, the module checker, the dialogs and the reservations' game data come from their areas, resolved at
            // first use; the update channel follows the update center's order.
            var updateCenterContextSupplier = new ZalvoMex.Services.UpdateCenter.UpdateCenterContextSupplier(new ZalvoMex.Services.UpdateCenter.UpdateCenterContextFactory(
                new Lazy<IProgressContextManager>(() => Locator.Current.GetService<IProgressContextManager>())), new Lazy<IGameUpdatableService>(() => Locator.Current.GetService<IGameUpdatableService>()),
                new Lazy<ZalvoMex.Services.GameJobs.IGameJobPipeline>(() => Locator.Current.GetService<ZalvoMex.Services.GameJobs.IGameJobPipeline>()));
            // The supplier made above takes the pipeline as a Lazy, and the pipeline's update
            // channel takes the supplier; that is how the two refer to each other.
            var gameJobPipeline = new ZalvoMex.Services.GameJobs.GameJobPipeline(new ZalvoMex.Services.GameJobs.GameUpdateChannelHandler(updateCenterContextSupplier));
            // Registered under the interface that the supplier's Lazy and the update center
            // resolve.
            locator.RegisterConstant<ZalvoMex.Services.GameJobs.IGameJobPipeline>(gameJobPipeline);
            // The job builder factory is built over this same pipeline instance.
            locator.RegisterConstant<IGameJobBuilderFactory>(new ZalvoMex.Services.GameJobs.GameJobBuilderFactory(gameJobPipeline));
            var installerExecutorFactory = new Formula.Install.InstallerExecutorFactory();
            // Registered, and also handed directly to the uninstaller job.
            locator.RegisterConstant<Formula.Install.IInstallerExecutorFactory>(installerExecutorFactory);
            var gameUninstallRegistryService = new GameUninstallRegistryService();
            // One uninstall registry service: registered, and passed to the silent installer and
            // the uninstaller.
            locator.RegisterConstant<IGameUninstallRegistryService>(gameUninstallRegistryService);
            var gameRegistryHandler = new GameRegistryHandler();
            // Registered under its concrete type and passed straight to the silent installer.
            locator.RegisterConstant(gameRegistryHandler);
            locator.RegisterLazySingleton<ZalvoMex.Services.RequiredPackages.IWebView2Service>(() => new ZalvoMex.Services.RequiredPackages.WebView2Service(logHandler));
            // The WebView2 service is one of the requirement downloads' dependencies.
            locator.RegisterLazySingleton<IRequirementDownloadService>(() => new RequirementDownloadService(Locator.Current.GetService<IUpdateInfoChecker>(),
                Locator.Current.GetService<IDownloadService>(), Locator.Current.GetService<ZalvoMex.Services.RequiredPackages.IWebView2Service>(), logHandler));
            // Requirement packages use the dialogs, the file storage and the requirement
            // downloads, resolved at first use.
            locator.RegisterLazySingleton<IRequirementPackageService>(() => new RequirementPackageService(Locator.Current.GetService<ZalvoMex.Services.Dialog.IDialogMessageService>(),
                fileStorageService, logHandler, Locator.Current.GetService<IRequirementDownloadService>()));
            // One self-update context for all: status, game jobs, modules, the update center and
            // settings resolve it.
            locator.RegisterConstant(new SelfUpdateContext(new PurpleMajorUpdateContext()));
            // Resolves its dialogs, game checker, game data and game info manager when first
            // built.
            locator.RegisterLazySingleton<ZalvoMex.Services.Install.IReservedInstallationService>(() => new ZalvoMex.Services.Install.ReservedInstallationService(
                Locator.Current.GetService<ZalvoMex.Services.Dialog.IDialogMessageService>(), Locator.Current.GetService<IGameChecker>(),
                Locator.Current.GetService<IGameDataService>(), Locator.Current.GetService<IGameInfoManager>(), logDHandler, logHandler));
            // The updater and inspector jobs take the same dependencies. Each lookup makes a new
            // processor, with the game checker, the LogD handler and the update center supplier
            // kept Lazy.
            locator.Register(() => new ZalvoMex.Services.GameJobs.GameUpdater(Locator.Current.GetService<Formula.Updaters.IUpdaterManager>(), logHandler, corePropertyHandler,
                new Lazy<IGameChecker>(() => Locator.Current.GetService<IGameChecker>()), new Lazy<ILogDHandler>(() => logDHandler),
                new Lazy<ZalvoMex.Services.UpdateCenter.IUpdateCenterContextSupplier>(() => Locator.Current.GetService<ZalvoMex.Services.UpdateCenter.IUpdateCenterContextSupplier>())));
            locator.Register(() => new ZalvoMex.Services.GameJobs.GameFileInspector(Locator.Current.GetService<Formula.Updaters.IUpdaterManager>(), logHandler, corePropertyHandler,
                new Lazy<IGameChecker>(() => Locator.Current.GetService<IGameChecker>()), new Lazy<ILogDHandler>(() => logDHandler),
                new Lazy<ZalvoMex.Services.UpdateCenter.IUpdateCenterContextSupplier>(() => Locator.Current.GetService<ZalvoMex.Services.UpdateCenter.IUpdateCenterContextSupplier>())));
            // Each silent install job resolves its dependencies anew when it is built.
            locator.Register(() => new ZalvoMex.Services.GameJobs.GameSilentDownloadInstaller(Locator.Current.GetService<IGameInfoService>(), gameRegistryHandler,
                Locator.Current.GetService<ZalvoMex.Services.Install.IReservedInstallationService>(), Locator.Current.GetService<GameSettingHandler>(),
                Locator.Current.GetService<IAppsFlyerHandlerManager>(), gameUninstallRegistryService, Locator.Current.GetService<IRequirementDownloadService>(),
                Locator.Current.GetService<IRequirementPackageService>(), Locator.Current.GetService<ZalvoMex.Services.UpdateCenter.IUpdateCenterContextSupplier>(), logHandler));
            // The uninstaller takes the installer executor factory and the uninstall registry made
            // above.
            locator.Register(() => new ZalvoMex.Services.GameJobs.GameUninstaller(Locator.Current.GetService<IGameLogger>(), gameUninstallRegistryService, installerExecutorFactory,
                Locator.Current.GetService<IPurpleScriptService>(), Locator.Current.GetService<IRequirementPackageService>(), logHandler));
            // The executor resolves the module checker, the agent, the role options and the shared
            // memory handler for each new job.
            locator.Register(() => new ZalvoMex.Services.GameJobs.PcGameExecutor(corePropertyHandler, Locator.Current.GetService<GameSettingHandler>(),
                Locator.Current.GetService<IGameUserContext>(), Locator.Current.GetService<ZalvoMex.Services.Modules.IModuleChecker>(),
                Locator.Current.GetService<IPurpleZoneAgentService>(), Locator.Current.GetService<IRoleOptionProvider>(),
                Locator.Current.GetService<ISharedMemoryHandler>(), logHandler));
            // The self-updater job needs only the self-update context and the log.
            locator.Register(() => new ZalvoMex.Services.GameJobs.PurpleUpdater(Locator.Current.GetService<SelfUpdateContext>(), logHandler));
            // Built now. The reload handler is already at hand, while the game contents
            // controller, the game info manager and the log are passed as Lazy.
            var progressContextManager = new ProgressContextManagerFactory(new Lazy<IManagerReloadHandler>(() => managerReloadHandler),
                new Lazy<IGameContentsController>(() => Locator.Current.GetService<IGameContentsController>()))
                .Create(new Lazy<IGameInfoManager>(() => Locator.Current.GetService<IGameInfoManager>()), new Lazy<ILogHandler>(() => logHandler));
            // The status, updatable and uninstall services below take this instance directly
            // instead of resolving it.
            locator.RegisterConstant<IProgressContextManager>(progressContextManager);
            var presenterFactory = new ZalvoMex.Services.Presenters.PresenterFactory(new Lazy<ILogHandler>(() => logHandler));
            // The presenter factory is registered as the presenter manager and also wrapped by the
            // presenter service provider.
            locator.RegisterConstant<ZalvoMex.Services.Presenters.IPresenterManager>(presenterFactory);
            locator.RegisterConstant<ZalvoMex.Services.Presenters.IPresenterServiceProvider>(new ZalvoMex.Services.Presenters.PresenterServiceProvider(presenterFactory));
            // Game arguments are built with the update info checker.
            locator.RegisterConstant<IGameArgumentsFactory>(new GameArgumentsFactory(updateInfoChecker));
            // Gets the pipeline instance directly and resolves the dialogs, the argument factory,
            // the job builder factory, the game logger and the status provider at first use.
            locator.RegisterLazySingleton<IGamePlayController>(() => new GamePlayController(Locator.Current.GetService<ZalvoMex.Services.Dialog.IDialogMessageService>(),
                Locator.Current.GetService<IGameArgumentsFactory>(), Locator.Current.GetService<IGameJobBuilderFactory>(), gameJobPipeline,
                Locator.Current.GetService<IGameLogger>(), Locator.Current.GetService<IGameServiceStatusProvider>()));


            // The local agent over 002 (one Remote, in the launcher's folder), the box and
            // chat modules' handlers, the games' SDK requests. The games' services are
            // resolved at first use.
            locator.RegisterLazySingleton<IPurpleSdkReceiver>(() => new PurpleSdkReceiver(new Lazy<IPurpleZoneAgentService>(() => Locator.Current.GetService<IPurpleZoneAgentService>()),
                                                                                           new Lazy<ILogHandler>(() => logHandler)));
            // The agent service and its handler managers are all made in this one factory call, at
            // first use.
            locator.RegisterLazySingleton<IPurpleZoneAgentService>(() =>
            {
                var purpleBoxHandlerManager = new PurpleBoxHandlerManager();
                // The keys "PurpleBox" and "talk" have to equal the codes the box and talk senders
                // are registered with further down.
                purpleBoxHandlerManager.Add("PurpleBox", new PurpleBoxHandler(new Lazy<IPurpleBoxReceiver>(() => Locator.Current.GetService<IPurpleBoxReceiver>())));
                purpleBoxHandlerManager.Add("talk", new PurpleTalkHandler(new Lazy<IPurpleTalkReceiver>(() => Locator.Current.GetService<IPurpleTalkReceiver>())));
                // The SDK handler reaches the SDK receiver only through a Lazy, and the receiver
                // refers back to the agent service the same way.
                var storeSdkHandler = new StoreSdkHandler(new Lazy<IPurpleSdkReceiver>(() => Locator.Current.GetService<IPurpleSdkReceiver>()), new Lazy<ILogHandler>(() => logHandler));
                // The agent's remote is rooted in the program's folder, and the agent gets the
                // shared file storage.
                return new PurpleZoneAgentService(Locator.Current.GetService<ICorePropertyHandler>(), Locator.Current.GetService<IGameInfoManager>(),
                                                  Locator.Current.GetService<IGameUserCharacterHandler>(),
                                                  new Lazy<IAbTestService>(() => Locator.Current.GetService<IAbTestService>()),
                                                  new Lazy<IGameUserContext>(() => Locator.Current.GetService<IGameUserContext>()),
                                                  new Lazy<IPurpleTalkSender>(() => Locator.Current.GetService<IPurpleTalkSender>()),
                                                  purpleBoxHandlerManager, new PurpleSdkHandlerManager(new IPurpleSdkHandler[] { storeSdkHandler }, logHandler),
                                                  new PurpleZoneAgentLogger(logHandler),
                                                  new PurpleZoneAgentManager(new PurpleAgentRemote.Remote(AppDomain.CurrentDomain.BaseDirectory), logHandler),
                                                  fileStorageService);
            });
            // PurpleOn over 010, one YetiAgentRemote; its status handlers are the one
            // link the code has, three times over. The games' services are resolved at first use.
            locator.RegisterLazySingleton<IPurpleOnProxyManager>(() => new PurpleOnProxyManager(new YetiAgentRemote.NetStandard.YetiAgentRemote(), logHandler));
            // One PurpleOn context under its concrete type. The status handlers, the game control
            // and sync services, the PurpleOn service and the PurpleOn menu status handler in
            // RegisterViews share it.
            locator.RegisterLazySingleton(() => new PurpleOnContext(logHandler));
            locator.RegisterLazySingleton(() => new PurpleOnSharedMemoryHandler());
            // Shared memory goes through a bridge over the concrete handler registered above.
            locator.RegisterLazySingleton<IPurpleOnSharedMemoryBridge>(() => new PurpleOnSharedMemoryBridge(LazyOf<ILogHandler>(), LazyOf<PurpleOnSharedMemoryHandler>()));
            locator.RegisterLazySingleton<IPurpleOnResponseSender>(() => new PurpleOnResponseSender(LazyOf<IPurpleOnProxyManager>(), LazyOf<IGameInfoManager>()));
            locator.RegisterLazySingleton<IPurpleOnStatusProcessor>(() =>
            {
                // All three status handlers are built over the same context, resolved when the
                // processor is first built.
                var purpleOnContext = Locator.Current.GetService<PurpleOnContext>();
                return new PurpleOnStatusProcessor(new PurpleOnStatusHandlerBase(purpleOnContext), new PurpleOnStatusHandlerBase(purpleOnContext), new PurpleOnStatusHandlerBase(purpleOnContext));
            });
            // Every dependency is Lazy, so none is resolved until the handler first uses it.
            locator.RegisterLazySingleton<IPurpleOnGameControlHandler>(() => new PurpleOnGameControlHandler(
                LazyOf<AppManager>(), LazyOf<IGameChecker>(), LazyOf<IGameDataService>(), LazyOf<IGameInfoManager>(), LazyOf<IGamePlayManager>(),
                LazyOf<IGamePlayValidator>(), LazyOf<IGameServiceStatusProvider>(), LazyOf<IGameUserContext>(), LazyOf<ILogHandler>(), LazyOf<IMaintenanceHandler>(),
                LazyOf<INavigationViewContext>(), LazyOf<ZalvoMex.Services.IPurpleLauncherManager>(), LazyOf<PurpleOnContext>(), LazyOf<IPurpleOnProxyManager>(),
                LazyOf<IPurpleOnResponseSender>(), LazyOf<IPurpleZoneAgentService>(), LazyOf<SelfUpdateContext>(), LazyOf<ZalvoMex.Services.UpdateCenter.IUpdateCenterContextSupplier>()));
            // Account sync also takes only Lazy services, the mapper among them.
            locator.RegisterLazySingleton<IPurpleOnAccountSyncService>(() => new PurpleOnAccountSyncService(
                LazyOf<IAppServiceContainer>(), LazyOf<IGameContext>(), LazyOf<IGameInfoManager>(), LazyOf<IGameUserContext>(), LazyOf<ILogHandler>(),
                LazyOf<IMapper>(), LazyOf<INavigationViewContext>(), LazyOf<PurpleOnContext>(), LazyOf<IPurpleOnProxyManager>()));
            // Like its parts, the PurpleOn service takes only Lazy dependencies, so resolving it
            // during a sign-in step builds nothing else yet.
            locator.RegisterLazySingleton<IPurpleOnService>(() => new PurpleOnService(
                LazyOf<IGameContext>(), LazyOf<IGameInfoManager>(), LazyOf<IGameUserContext>(), LazyOf<ILogHandler>(), LazyOf<IMapper>(), LazyOf<IModuleService>(),
                LazyOf<INavigationViewContext>(), LazyOf<IPurpleOnAccountSyncService>(), LazyOf<PurpleOnContext>(), LazyOf<IPurpleOnGameControlHandler>(),
                LazyOf<IPurpleOnProxyManager>(), LazyOf<IPurpleOnSharedMemoryBridge>(), LazyOf<IPurpleOnStatusProcessor>(), LazyOf<ISystemTrayService>()));
            // The modules of the network's ModuleConfig.json, each updated by the agent in
            // its folder and run by its executor.
            var moduleConfigs = fileConfigurationService.UpdateModuleConfig(executingOptions.ServiceNetwork, default(ServiceRegion), out var configuredModules)
                ? configuredModules : new List<IModuleConfig>();
            // Each module context is made by this factory.
            var moduleServiceContextFactory = new ModuleServiceContextFactory(LazyOf<ILogHandler>());
            // The lookup for a module pod builds a context from the first config with that pod, or
            // gives null when no config has it. It runs every time it is called, not once.
            var moduleServiceContextManager = new ModuleServiceContextManager(pod => moduleConfigs.Where(x => x.ModulePod == pod).Select(moduleServiceContextFactory.Create).FirstOrDefault());
            locator.RegisterConstant<IModuleServiceContextManager>(moduleServiceContextManager);
            // The processors are built at first use from the configs read above, with the reload
            // handler shared with the data and progress managers.
            locator.RegisterLazySingleton<IModuleProcessorManager>(() => new ModuleProcessorManagerFactory(
                logHandler, LazyOf<IPurpleZoneAgentService>(), LazyOf<IPurpleBoxService>(), LazyOf<IPurpleOnService>(), managerReloadHandler).Create(moduleConfigs));
            locator.RegisterLazySingleton<IModuleController>(() => new ModuleController(logHandler, Locator.Current.GetService<IModuleProcessorManager>()));
            // The module checker gets the same context manager as the state handler and the module
            // service.
            locator.RegisterLazySingleton<IModuleChecker>(() => new ModuleChecker(logHandler, Locator.Current.GetService<IModuleProcessorManager>(), moduleServiceContextManager,
                                                                                  Locator.Current.GetService<IRoleOptionProvider>()));
            locator.RegisterLazySingleton<IModuleStateHandler>(() => new ModuleStateHandler(moduleServiceContextManager));
            // Running a game, the play manager and the status services, the reserved install. The dialogs,
            // the navigation, the module service, the maintenance handler, the update center's supplier
            // and the cloud sync come from their areas, resolved at first use.
            locator.RegisterLazySingleton<IInternetCafeHandler>(() => new InternetCafeHandler(appSetting));
            // The play validator shares the update info checker.
            locator.RegisterLazySingleton<IGamePlayValidator>(() => new GamePlayValidator(logHandler, updateInfoChecker));
            // The core status provider gets the self-update context directly and the log as a
            // Lazy.
            locator.RegisterLazySingleton<IGameServiceStatusCoreProvider>(() => new GameServiceStatusCoreProvider(Locator.Current.GetService<IGameChecker>(),
                Locator.Current.GetService<IGameInfoService>(), Locator.Current.GetService<IGamePlayValidator>(), Locator.Current.GetService<IMaintenanceHandler>(),
                Locator.Current.GetService<SelfUpdateContext>(), new Lazy<ILogHandler>(() => logHandler)));
            // Takes the progress context manager instance directly; its other parts are resolved
            // at first use.
            locator.RegisterLazySingleton<IGameServiceStatusProvider>(() => new GameServiceStatusProvider(Locator.Current.GetService<IGameDataService>(),
                Locator.Current.GetService<IGamePlayValidator>(), Locator.Current.GetService<IGameServiceStatusCoreProvider>(), Locator.Current.GetService<IGameUserContext>(),
                progressContextManager, Locator.Current.GetService<ZalvoMex.Services.Install.IReservedInstallationService>(), Locator.Current.GetService<SelfUpdateContext>(),
                new Lazy<ILogHandler>(() => logHandler)));
            // Each build of the status manager adds a new task manager; as a lazy singleton, there
            // is one.
            locator.RegisterLazySingleton<IGameStatusManager>(() => new GameStatusManager(Locator.Current.GetService<IGameServiceStatusProvider>(),
                Locator.Current.GetService<IGameUserStateHandler>(), progressContextManager, Locator.Current.GetService<SelfUpdateContext>(),
                Locator.Current.GetService<ZalvoMex.Services.Presenters.IPresenterServiceProvider>(), Locator.Current.GetService<IGameUserContext>(),
                Locator.Current.GetService<IGameChecker>(), logHandler, new GameTaskManager()));
            // The play manager and request service are Lazy here, since both lead back to this
            // preparation service.
            locator.RegisterLazySingleton<IGamePlayPreparationService>(() => new GamePlayPreparationService(Locator.Current.GetService<IGameDataService>(),
                Locator.Current.GetService<IGameChecker>(), Locator.Current.GetService<ZalvoMex.Services.Dialog.IDialogMessageService>(), Locator.Current.GetService<IGameInfoService>(),
                Locator.Current.GetService<IGameLogger>(), Locator.Current.GetService<IGamePlayValidator>(), new Lazy<IGamePlayManager>(() => Locator.Current.GetService<IGamePlayManager>()),
                Locator.Current.GetService<IGameInfoManager>(), Locator.Current.GetService<IInternetCafeHandler>(),
                new Lazy<IGameRequestService>(() => Locator.Current.GetService<IGameRequestService>())));
            // Resolves everything directly on its first build, the setting processor and the cloud
            // sync controller among them.
            locator.RegisterLazySingleton<IGameRunService>(() => new GameRunService(Locator.Current.GetService<AppSettingProcessor>(), Locator.Current.GetService<ICloudFileSyncController>(),
                Locator.Current.GetService<ZalvoMex.Services.Dialog.IDialogMessageService>(), Locator.Current.GetService<IGameInfoManager>(), Locator.Current.GetService<IGameDataService>(),
                Locator.Current.GetService<IGameLogger>(), Locator.Current.GetService<IGamePlayController>(), Locator.Current.GetService<IGamePlayPreparationService>(),
                Locator.Current.GetService<IGameServiceStatusProvider>(), Locator.Current.GetService<IGameStatusManager>(), Locator.Current.GetService<IGameUserContext>(),
                Locator.Current.GetService<IMaintenanceHandler>(), Locator.Current.GetService<ZalvoMex.Services.Modules.IModuleService>(), Locator.Current.GetService<INavigateService>(),
                Locator.Current.GetService<IPurpleScriptService>(), Locator.Current.GetService<IRequirementPackageService>(), updateInfoChecker));
            // Resolves the data service, the status services, the run service and the update
            // center supplier directly. The services that refer back to the play manager take it
            // as a Lazy.
            locator.RegisterLazySingleton<IGamePlayManager>(() => new GamePlayManager(Locator.Current.GetService<ZalvoMex.Services.Dialog.IDialogMessageService>(),
                Locator.Current.GetService<IGameChecker>(), Locator.Current.GetService<IGameDataService>(), Locator.Current.GetService<IGameInfoManager>(),
                Locator.Current.GetService<IGameInfoService>(), Locator.Current.GetService<IGameLogger>(), Locator.Current.GetService<IGamePlayController>(),
                Locator.Current.GetService<IGamePlayPreparationService>(), Locator.Current.GetService<IGameRunService>(), Locator.Current.GetService<IGameServiceStatusProvider>(),
                Locator.Current.GetService<IGameStatusManager>(), Locator.Current.GetService<IMyGameService>(), Locator.Current.GetService<INavigateService>(),
                Locator.Current.GetService<ISystemPushMessageService>(), Locator.Current.GetService<ZalvoMex.Services.UpdateCenter.IUpdateCenterContextSupplier>()));
            // Gets the progress context manager directly and the play manager on its first build.
            locator.RegisterLazySingleton<IGameUpdatableService>(() => new GameUpdatableService(Locator.Current.GetService<IMyGameService>(), Locator.Current.GetService<IGameInfoManager>(),
                Locator.Current.GetService<IGamePlayManager>(), logHandler, progressContextManager));
            // Registered under its concrete type, the type that the request service and
            // UpdateServiceStarter resolve.
            locator.RegisterLazySingleton(() => new GameAutoService(Locator.Current.GetService<IGameUpdatableService>(), new Lazy<IGamePlayManager>(() => Locator.Current.GetService<IGamePlayManager>()),
                logHandler, Locator.Current.GetService<ZalvoMex.Services.Install.IReservedInstallationService>(), Locator.Current.GetService<IGameInfoManager>(),
                Locator.Current.GetService<IGameUserContext>()));
            // The last argument makes a new EOS uninstall view model for each set of game infos it
            // is given, resolving the navigation and the play manager at that time.
            locator.RegisterLazySingleton<IGameUninstallController>(() => new GameUninstallController(Locator.Current.GetService<IGameChecker>(), progressContextManager,
                Locator.Current.GetService<ZalvoMex.Services.Dialog.IDialogMessageService>(), Locator.Current.GetService<INavigateService>(), Locator.Current.GetService<IMyGameService>(),
                Locator.Current.GetService<IGamePlayManager>(), Locator.Current.GetService<IGameRequestService>(),
                gameInfos => new EosGameUninstallViewModel(Locator.Current.GetService<INavigateService>(), Locator.Current.GetService<IGamePlayManager>(),
                    Locator.Current.GetService<IAdornerContentHostViewModel>(), logHandler, gameInfos)));

            // The update center, the launcher's self-update, UpdateServiceStarter. The game play manager and the
            // progress contexts come from the games area, resolved at first use. Each presenter averages its own speeds.
            locator.Register<ZalvoMex.Services.UpdateCenter.IDownloadSpeedDisplayCalculator>(() => new ZalvoMex.Services.UpdateCenter.DownloadSpeedDisplayCalculator());
            // The supplier made before the pipeline is registered here; the game jobs above
            // resolve this same instance.
            locator.RegisterConstant<ZalvoMex.Services.UpdateCenter.IUpdateCenterContextSupplier>(updateCenterContextSupplier);
            // Both its dependencies are Lazy, so the error handler factory can be built before the
            // play manager or the module handler manager exists.
            locator.RegisterLazySingleton(() => new ZalvoMex.Services.UpdateCenter.UpdateErrorHandlerFactory(
                new Lazy<IGamePlayManager>(() => Locator.Current.GetService<IGamePlayManager>()), new Lazy<ModuleUpdateHandlerManager>(() => Locator.Current.GetService<ModuleUpdateHandlerManager>())));
            // The task handler joins the pipeline, the play manager, the launcher's update center
            // manager and the supplier.
            locator.RegisterLazySingleton<ZalvoMex.Services.UpdateCenter.IUpdateCenterTaskHandler>(() => new ZalvoMex.Services.UpdateCenter.UpdateCenterTaskHandler(
                Locator.Current.GetService<ZalvoMex.Services.GameJobs.IGameJobPipeline>(), Locator.Current.GetService<IGamePlayManager>(),
                Locator.Current.GetService<ZalvoMex.Services.SelfUpdate.IPurpleUpdateCenterManager>(),
                Locator.Current.GetService<ZalvoMex.Services.UpdateCenter.IUpdateCenterContextSupplier>()));
            // The update center's screen, which its menu leads to (it reads WPF's types only in its tooltip command's work).
            locator.Register(() => new UpdateCenterViewModel(Locator.Current.GetService<IGameChecker>(), Locator.Current.GetService<IMyGameService>(), logHandler,
                Locator.Current.GetService<ZalvoMex.Services.UpdateCenter.IUpdateCenterContextSupplier>(), Locator.Current.GetService<ZalvoMex.Services.UpdateCenter.IUpdateCenterTaskHandler>(),
                Locator.Current.GetService<SelfUpdateContext>(), Locator.Current.GetService<IProgressContextManager>()));
            // The launcher updates itself as a game of its update server; it runs from a version folder beside the others.
            var launcherGameInfo = new Lazy<GameInfo>(() => CreateLauncherGameInfo(Locator.Current.GetService<IAppConfigurationService>()));
            // One self-update logger for the copier, the task handler and both launcher update
            // services.
            var selfUpdateLogger = new ZalvoMex.Services.SelfUpdate.SelfUpdateLogger(logHandler);
            locator.RegisterConstant<ZalvoMex.Services.SelfUpdate.ISelfUpdateLogger>(selfUpdateLogger);
            // A new task handler for each lookup, each with its own copier and processor.
            locator.Register<ZalvoMex.Services.SelfUpdate.ISelfUpdateTaskHandler>(() => new ZalvoMex.Services.SelfUpdate.SelfUpdateTaskHandler(
                new ZalvoMex.Services.SelfUpdate.SelfUpdateCopier(selfUpdateLogger), selfUpdateLogger,
                new ZalvoMex.Services.SelfUpdate.SelfUpdateProcessor(corePropertyHandler, logHandler, Locator.Current.GetService<IUpdaterManager>()),
                Locator.Current.GetService<IUpdateInfoChecker>()));
            // The root is the parent of the target folder. C:\Purple\Current\ becomes
            // C:\Purple\Current once the trailing separator is trimmed, then C:\Purple. Without
            // the trim, GetDirectoryName would return the target folder itself. Reading
            // launcherGameInfo.Value here reads the app configuration at that moment.
            locator.RegisterLazySingleton<ZalvoMex.Services.IPurpleLauncherManager>(() => new ZalvoMex.Services.PurpleLauncherManager(
                System.IO.Path.GetDirectoryName(System.IO.Path.GetFullPath(launcherGameInfo.Value.UpdateInfo.TargetDirectory).TrimEnd(System.IO.Path.DirectorySeparatorChar)),
                launcherGameInfo.Value.UpdateInfo.TargetDirectory, new Lazy<ILogHandler>(() => logHandler),
                new Lazy<IMaintenanceHandler>(() => Locator.Current.GetService<IMaintenanceHandler>())));
            // Init runs inside the factory, so every resolver gets a minor update service already
            // set up with the launcher's game info.
            locator.RegisterLazySingleton(() =>
            {
                var purpleMinorUpdateService = new ZalvoMex.Services.SelfUpdate.PurpleMinorUpdateService(Locator.Current.GetService<ZalvoMex.Services.Presenters.IPresenterServiceProvider>(),
                    Locator.Current.GetService<ZalvoMex.Services.IPurpleLauncherManager>(), selfUpdateLogger, Locator.Current.GetService<ISystemPushMessageService>(),
                    Locator.Current.GetService<ZalvoMex.Services.SelfUpdate.ISelfUpdateTaskHandler>(), Locator.Current.GetService<SelfUpdateContext>(),
                    Locator.Current.GetService<IGameJobBuilderFactory>(), Locator.Current.GetService<ZalvoMex.Services.GameJobs.IGameJobPipeline>());
                purpleMinorUpdateService.Init(launcherGameInfo.Value);
                return purpleMinorUpdateService;
            });
            // Forwards the update center manager to the minor update service, so both names give
            // one instance.
            locator.RegisterLazySingleton<ZalvoMex.Services.SelfUpdate.IPurpleUpdateCenterManager>(() => Locator.Current.GetService<ZalvoMex.Services.SelfUpdate.PurpleMinorUpdateService>());
            // The major update service also gets the app manager, the game checker, the agent and
            // the scheduler.
            locator.RegisterLazySingleton(() => new ZalvoMex.Services.SelfUpdate.PurpleMajorUpdateService(Locator.Current.GetService<ZalvoMex.Services.Presenters.IPresenterServiceProvider>(),
                Locator.Current.GetService<ZalvoMex.Services.IPurpleLauncherManager>(), selfUpdateLogger, Locator.Current.GetService<ISystemPushMessageService>(),
                Locator.Current.GetService<ZalvoMex.Services.SelfUpdate.ISelfUpdateTaskHandler>(), Locator.Current.GetService<SelfUpdateContext>(), AppManager.Default,
                Locator.Current.GetService<ZalvoMex.Services.Dialog.IDialogMessageService>(), Locator.Current.GetService<IGameChecker>(),
                Locator.Current.GetService<IPurpleZoneAgentService>(), Locator.Current.GetService<ISchedulingService>()));
            // The launcher's game info is read when the service is first built.
            locator.RegisterLazySingleton<ZalvoMex.Services.SelfUpdate.ISelfUpdateService>(() => new ZalvoMex.Services.SelfUpdate.SelfUpdateService(Locator.Current.GetService<SelfUpdateContext>(),
                logHandler, Locator.Current.GetService<IRoleOptionProvider>(), Locator.Current.GetService<IUpdateInfoChecker>(), launcherGameInfo.Value,
                Locator.Current.GetService<ISchedulingService>(), Locator.Current.GetService<IProgressContextManager>(), Locator.Current.GetService<IGamePlayMonitor>()));
            // The play monitor, which the game contents and the self-update's timer read.
            locator.RegisterLazySingleton<IGamePlayMonitor>(() => new GamePlayMonitor(new Lazy<IGameUserContext>(() => Locator.Current.GetService<IGameUserContext>()), logHandler,
                Locator.Current.GetService<IPurpleZoneAgentService>(), new Lazy<IGameServiceStatusProvider>(() => Locator.Current.GetService<IGameServiceStatusProvider>()),
                Locator.Current.GetService<IGameInfoManager>()));
            // Resolves its dependencies, the play monitor and the self-update context among them,
            // on its first build.
            locator.RegisterLazySingleton<IGameContentsController>(() => new GameContentsController(Locator.Current.GetService<AppSettingProcessor>(),
                Locator.Current.GetService<IGameChecker>(), Locator.Current.GetService<IGamePlayManager>(), Locator.Current.GetService<IGamePlayMonitor>(),
                Locator.Current.GetService<IGameUserContext>(), logHandler, Locator.Current.GetService<IGameInfoManager>(), Locator.Current.GetService<IProgressContextManager>(),
                Locator.Current.GetService<SelfUpdateContext>()));
            // The module service, each module's updates going through it, and UpdateServiceStarter.
            locator.RegisterLazySingleton(() => new ModuleService(logHandler, Locator.Current.GetService<IModuleChecker>(), Locator.Current.GetService<IModuleController>(),
                Locator.Current.GetService<IModuleServiceContextManager>(), Locator.Current.GetService<IModuleStateHandler>(), Locator.Current.GetService<SelfUpdateContext>(),
                Locator.Current.GetService<ZalvoMex.Services.UpdateCenter.UpdateErrorHandlerFactory>()));
            // Forwards to the concrete ModuleService singleton, the one the update handler manager
            // also resolves.
            locator.RegisterLazySingleton<IModuleService>(() => Locator.Current.GetService<ModuleService>());
            // Every module gets the same module service; the lambda ignores its argument.
            locator.RegisterLazySingleton(() => new ModuleUpdateHandlerManager(_ => Locator.Current.GetService<ModuleService>()));
            // Starting updates needs the auto service, the request service, the play manager, the
            // status refresh, the modules, the scheduler and the self-update services. All of them
            // resolve when the starter is first built.
            locator.RegisterLazySingleton(() => new UpdateServiceStarter(Locator.Current.GetService<GameAutoService>(), Locator.Current.GetService<IGameRequestService>(),
                Locator.Current.GetService<IGamePlayManager>(), Locator.Current.GetService<IGameStatusRefreshService>(), logHandler, Locator.Current.GetService<IModuleService>(),
                Locator.Current.GetService<IModuleStateHandler>(), Locator.Current.GetService<ModuleUpdateHandlerManager>(), Locator.Current.GetService<ISchedulingService>(),
                Locator.Current.GetService<SelfUpdateContext>(),
                Locator.Current.GetService<ZalvoMex.Services.SelfUpdate.ISelfUpdateService>(), Locator.Current.GetService<ZalvoMex.Services.UpdateCenter.IUpdateCenterTaskHandler>()));

            // The box and its chat module through the agent, by the box codes their handlers are
            // registered with; the box runs through the module service, the chat badge through the menu badges. The
            // dialogs and the web contents come from the view side, resolved at first use.
            locator.RegisterLazySingleton<IPurpleBoxSender>(() => new PurpleBoxSender(Locator.Current.GetService<IPurpleZoneAgentService>(), "PurpleBox"));
            // The code "talk" here has to match the handler key registered in the agent service.
            locator.RegisterLazySingleton<IPurpleTalkSender>(() => new PurpleTalkSender(Locator.Current.GetService<IPurpleZoneAgentService>(), "talk"));
            // Gets the Logis service instance directly, alongside the senders and the module
            // services.
            locator.RegisterLazySingleton<IPurpleBoxService>(() => new PurpleBoxService(Locator.Current.GetService<ZalvoMex.Services.Dialog.IDialogMessageService>(), logHandler, logisService,
                Locator.Current.GetService<IModuleChecker>(), Locator.Current.GetService<IModuleService>(), Locator.Current.GetService<IModuleServiceContextManager>(),
                Locator.Current.GetService<IPurpleBoxSender>(), Locator.Current.GetService<IPurpleTalkSender>(), Locator.Current.GetService<IPurpleZoneAgentService>()));
            // The receiver takes the box service as a Lazy and resolves it at first use.
            locator.RegisterLazySingleton<IPurpleBoxReceiver>(() => new PurpleBoxReceiver(new Lazy<IPurpleBoxService>(() => Locator.Current.GetService<IPurpleBoxService>())));
            // Gets the app manager directly, alongside the menu badges, the box service and the
            // web contents controller.
            locator.RegisterLazySingleton<IPurpleTalkReceiver>(() => new PurpleTalkReceiver(Locator.Current.GetService<IMenuBadgeService>(), Locator.Current.GetService<IPurpleBoxService>(),
                Locator.Current.GetService<IWebContentsController>(), AppManager.Default));
            // The storage server that LauncherAppConfig.json names, where the error reports' attachments go.
            locator.RegisterConstant<Formula.Storage.Blob.IBlobStorageService>(new Formula.Storage.Blob.BlobStorageService(launcherAppConfig.StorageHost ?? string.Empty));
            // The maintenance handler over the app configurations' purple data (the launcher's is its game
            // id's), the custom fields kept from it, and the switch check.
            locator.RegisterLazySingleton<IMaintenanceHandler>(() => new MaintenanceHandler(Locator.Current.GetService<IFreeApiService>(), launcherGameInfo.Value.GameId));
            // Custom fields come from the maintenance handler and the role options.
            locator.RegisterLazySingleton<ZalvoMex.Services.IPurpleCustomFieldProvider>(() => new ZalvoMex.Services.PurpleCustomFieldProvider(logHandler,
                Locator.Current.GetService<IMaintenanceHandler>(), Locator.Current.GetService<IRoleOptionProvider>()));
            // The switch service gets the custom fields, the launcher manager and the role
            // options.
            locator.RegisterLazySingleton<ZalvoMex.Services.IPurpleSwitchService>(() => new ZalvoMex.Services.PurpleSwitchService(logHandler,
                Locator.Current.GetService<ZalvoMex.Services.IPurpleCustomFieldProvider>(), Locator.Current.GetService<ZalvoMex.Services.IPurpleLauncherManager>(),
                Locator.Current.GetService<IRoleOptionProvider>()));

            // The setting items of PurpleDome.config, which the alarm tab reads.
            locator.RegisterLazySingleton<Formula.Services.Platform.ISettingService>(() => new SettingService(Locator.Current.GetService<IAppConfigurationService>()));
            // The ad popup from the platform's contents; its window is opened by the
            // view side's opener (RegisterViews).
            locator.RegisterLazySingleton<IAdvertisementService>(() => new AdvertisementService(Locator.Current.GetService<IFileStorageService>(),
                Locator.Current.GetService<IGameInfoManager>(), logHandler, Locator.Current.GetService<IAppServiceContainer>()));
        }

        /// <summary>
        /// The launcher as a game of its update server: its game id and the server's address from
        /// PurpleDome.config, its folder the one it runs from unless PurpleInstallPath names another.
        /// </summary>
        private static GameInfo CreateLauncherGameInfo(IAppConfigurationService appConfigurationService)
        {
            // The same game id fills the build id, the game id, the name and the update info's
            // game id.
            var gameId = appConfigurationService.Get("PurpleGameId");
            // Only a null PurpleInstallPath falls back to the program's folder; an empty value is
            // kept as it is.
            return new GameInfo
            {
                BuildId = new BuildId(gameId), GameId = gameId, Name = gameId,
                UpdateInfo = new Formula.Updaters.Data.UpdateInfo
                {
                    Address = appConfigurationService.Get("PurpleUpdateAddress"), GameId = gameId,
                    TargetDirectory = appConfigurationService.Get("PurpleInstallPath") ?? AppDomain.CurrentDomain.BaseDirectory
                }
            };
        }

        /// <summary>
        /// Registers what touches WinForms or WPF: the start calls it, the tests don't.
        /// </summary>
        public static void RegisterShellServices(ILogHandler logHandler)
        {
            // The tray, the toast pop-ups of the notification service, the Windows notifications.
            Locator.CurrentMutable.RegisterConstant<ISystemTrayService>(new SystemTrayService(AppManager.Default, logHandler, Locator.Current.GetService<MaintenanceRoleCheckHandler>()));
            // The cast needs INotificationService to be registered as NotificationService, as it
            // is above. Resolving it here builds it, so the tray registered just before is there
            // for it. The navigation context it resolves has to be registered already, so
            // RegisterViews must run first.
            var notificationService = (NotificationService)Locator.Current.GetService<INotificationService>();
            // The toast notifier refers back to the service it is given to.
            notificationService.SetToastNotifier(new ToastNotifier(notificationService));
            // Windows notifications get the app manager and the log.
            Locator.CurrentMutable.RegisterConstant<IWindowsNotificationService>(new WindowsNotificationService(AppManager.Default, logHandler));
        }

        /// <summary>
        /// Splat's log (005's latency measuring) goes to the program's log: warnings and worse as errors.
        /// </summary>
        private static void WriteLog(ILogHandler logHandler, string message, LogLevel level)
        {
            // Example: a Warn, Error or Fatal message goes to WriteError; Debug and Info go to
            // Debug.
            if (level >= LogLevel.Warn)
                logHandler.WriteError(message);
            else
                logHandler.Debug(message);
        }

        /// <summary>
        /// Registers the browser services. Their browsers are WPF and WinForms controls,
        /// so the start calls this apart from RegisterServices, and the tests don't.
        /// </summary>
        public static void RegisterBrowserServices(ILogHandler logHandler)
        {
            // The browser manager is made once and registered under its concrete type. The loader,
            // the web contents controller, the web form and the active build service share it.
            var locator = Locator.CurrentMutable;
            var chromiumWebBrowserManager = new ChromiumWebBrowserManager();
            locator.RegisterConstant(chromiumWebBrowserManager);
            // Resolves WebContentsProvider now, so RegisterServices has to have run first.
            var webContentsLoader = new WebContentsLoader(chromiumWebBrowserManager, Locator.Current.GetService<WebContentsProvider>(), logHandler);
            locator.RegisterConstant<IWebContentsLoader>(webContentsLoader);
            // The contents controller resolves the active build service, the game services and the
            // box service on its first build.
            locator.RegisterLazySingleton<IWebContentsController>(() => new WebContentsController(
                Locator.Current.GetService<IActiveBuildService>(), chromiumWebBrowserManager, Locator.Current.GetService<IDimmingNativeService>(),
                Locator.Current.GetService<IGameChecker>(), Locator.Current.GetService<IGameInfoManager>(), logHandler,
                Locator.Current.GetService<INavigationViewContext>(), Locator.Current.GetService<IPurpleBoxService>(), webContentsLoader));

            // The web view controllers' pages open as web form dialogs; the sign-in page's preloads.
            locator.RegisterLazySingleton<IWebformPresenter>(() => new Infrastructure.Dialogs.WebformPresenter(
                Locator.Current.GetService<MvvmDialogs.IDialogService>(),
                () => new ViewModels.WebformViewModel(Locator.Current.GetService<ILogHandlerProvider>(), chromiumWebBrowserManager,
                                                      Locator.Current.GetService<IWebContentsController>())));
            // The preload service reaches the sign-in controller through a Lazy, as that
            // controller takes the preload service lazily too.
            locator.RegisterLazySingleton(() => new SignInWebPreloadService(new Lazy<SignInWebViewController>(() => Locator.Current.GetService<SignInWebViewController>()), logHandler));
            // The active build service, which the home page's bound object holds; it sends to the home browser.
            locator.RegisterLazySingleton<IActiveBuildService>(() => new ActiveBuildService(chromiumWebBrowserManager, Locator.Current.GetService<IGameContext>(),
                Locator.Current.GetService<IGameDataService>(), Locator.Current.GetService<IGameInfoManager>(), Locator.Current.GetService<INavigationViewContext>(), logHandler));
        }

        /// <summary>
        /// A property, not a field: each read makes a new array of 13 category definitions.
        /// RegisterServices reads it once.
        /// </summary>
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
            // A null or empty stored value counts as missing.
            var launcherId = fileStorageService.Get(launcherIdKey);
            if (string.IsNullOrEmpty(launcherId))
            {
                // The default Guid format: 36 characters with hyphens, unlike the encryption key's
                // format.
                launcherId = Guid.NewGuid().ToString();
                // Stored before it is returned, so the next start reads the same id.
                fileStorageService.Set(launcherIdKey, launcherId);
            }

            return launcherId;
        }

        /// <summary>
        /// The machine's id: the address of its first working network card that is not loopback.
        /// </summary>
        private static string GetMachineId()
        {
            // Picks the first interface that is up, not loopback and has a non-empty hardware
            // address, written as hex digits with no separators. With none, the result is an empty
            // string.
            return NetworkInterface.GetAllNetworkInterfaces()
                                   .Where(x => x.OperationalStatus == OperationalStatus.Up && x.NetworkInterfaceType != NetworkInterfaceType.Loopback)
                                   .Select(x => x.GetPhysicalAddress().ToString())
                                   .FirstOrDefault(x => x.Length > 0) ?? string.Empty;
        }

        // The view side.
        /// <summary>
        /// Registers what the views need, apart from the services since it touches WPF: the view
        /// activation of the WPF views, the dialog service with its type locator (a dialog's window
        /// is made and wrapped by the program), and the image cache's folder. The start calls it;
        /// the tests don't.
        /// </summary>
        public static void RegisterViews()
        {
            // Resolves services registered by RegisterServices while it runs, so it has to come
            // after that method. It also registers the UI-thread Action<Action> and the message
            // box delegate, which the navigate and dialog services look up lazily; those services
            // cannot be used before it has run.
            var locator = Locator.CurrentMutable;
            // Registers ReactiveUI's WPF services in the same locator.
            ReactiveUI.WpfRegistrations.Register(locator);
            // The type locator finds a dialog's window type by naming convention. The wrapper gets
            // a window made with Activator.CreateInstance, so each window type needs a public
            // parameterless constructor.
            locator.RegisterConstant<MvvmDialogs.IDialogService>(new MvvmDialogs.DialogService(
                new Infrastructure.Dialogs.DialogNamingConventionTypeLocator(),
                dialogType => new Infrastructure.Dialogs.CALVENIXWindowWrapper((System.Windows.Window)Activator.CreateInstance(dialogType))));
            // A static setting. Image loads in dedicated cache mode combine paths with this
            // folder, so it has to be set before the first such load.
            Controls.Cache.ImageFileCache.CacheDirectory = PurpleDirectoryHelper.ImageCachePath;

            // The menus and the navigation. Their menu items carry WPF styles, templates and images.
            var navigationViewContext = new NavigationViewContext(new Lazy<IMyGameService>(() => Locator.Current.GetService<IMyGameService>()),
                                                                  new Manager<System.Collections.Generic.IEnumerable<PurpleMenuItem>>(), new MenuProvider());
            // One navigation context for the views. The game menu provider, the menu controller
            // and several view models are given this instance directly.
            locator.RegisterConstant<INavigationViewContext>(navigationViewContext);
            // Resolves the game info manager and the log handler now, from the earlier
            // registrations.
            locator.RegisterConstant<IGameMenuProvider>(new GameMenuProvider(Locator.Current.GetService<IGameInfoManager>(), Locator.Current.GetService<ILogHandler>(), navigationViewContext));
            // The menu controller resolves the special tooltip service when first built; the app
            // container and the PurpleOn service stay Lazy.
            locator.RegisterLazySingleton<IMenuController>(() => new MenuController(new Lazy<IAppServiceContainer>(() => Locator.Current.GetService<IAppServiceContainer>()),
                                                                                     new Lazy<IPurpleOnService>(() => Locator.Current.GetService<IPurpleOnService>()),
                                                                                     navigationViewContext, Locator.Current.GetService<ISpecialTooltipService>()));

            // The content views for their view models, which the view locator finds for the hosts.
            locator.Register<ReactiveUI.IViewFor<AccountListViewModel>>(() => new Views.AccountListView());
            // Each view lookup makes a new view, as for every IViewFor registration here.
            locator.Register<ReactiveUI.IViewFor<AdornerContentHostViewModel>>(() => new Views.AdornerContentHostView());
            locator.Register<ReactiveUI.IViewFor<MyPageViewModel>>(() => new Views.MyPageView());
            // The shells' views for their view models.
            locator.Register<ReactiveUI.IViewFor<MainShellViewModel>>(() => new Views.MainShellView());

            // The menu status handlers of the modules, PurpleOn and the update center, by menu id (the
            // module's name, MenuIds.UpdateCenter); their menu items are WPF types.
            var menuStatusHandlerManager = new MenuStatusHandlerManager();
            // Every module pod except PurpleOn gets a module menu status handler keyed by the
            // pod's name. PurpleOn gets its own handler next.
            foreach (var modulePod in ModuleService.AllModulePods.Where(x => x != ModulePods.PurpleOn))
                menuStatusHandlerManager.Add(modulePod.ToString(), new ModuleServiceMenuStatusHandler(modulePod));
            // Resolves the PurpleOn context now, building that lazy singleton if nothing has yet.
            menuStatusHandlerManager.Add(ModulePods.PurpleOn.ToString(), new PurpleOnMenuStatusHandler(Locator.Current.GetService<PurpleOnContext>()));
            // Keyed by the update center's menu id; resolves the supplier constant.
            menuStatusHandlerManager.Add(MenuIds.UpdateCenter, new ZalvoMex.Services.UpdateCenter.UpdateCenterMenuStatusHandler(
                Locator.Current.GetService<ZalvoMex.Services.UpdateCenter.IUpdateCenterContextSupplier>()));
            // Registered under its concrete type, the type that the main navigation's LazyOf looks
            // up.
            locator.RegisterConstant(menuStatusHandlerManager);
            // The setting screens' views for their view models.
            locator.Register<ReactiveUI.IViewFor<ViewModels.Settings.GeneralSettingViewModel>>(() => new Views.Settings.GeneralSettingView());
            locator.Register<ReactiveUI.IViewFor<ViewModels.Settings.ControllerSettingViewModel>>(() => new Views.Settings.ControllerSettingView());
            locator.Register<ReactiveUI.IViewFor<GameSettingViewModel>>(() => new Views.GameSettingView());
            // The views of the install options, the EULA, the EOS uninstall, the save-file conflict and the multi-play.
            locator.Register<ReactiveUI.IViewFor<GameInstallationOptionsViewModel>>(() => new Views.GameInstallationOptionsView());
            locator.Register<ReactiveUI.IViewFor<SimpleGameInstallationOptionsViewModel>>(() => new Views.SimpleGameInstallationOptionsView());
            locator.Register<ReactiveUI.IViewFor<GameEulaViewModel>>(() => new Views.GameEulaView());
            locator.Register<ReactiveUI.IViewFor<EosGameUninstallViewModel>>(() => new Views.EosGameUninstallView());
            locator.Register<ReactiveUI.IViewFor<ConflictSaveFileViewModel>>(() => new Views.ConflictSaveFileView());
            locator.Register<ReactiveUI.IViewFor<MultiPlayViewModel>>(() => new Views.MultiPlayView());
            // The game lists, web contents, tutorial and PurpleOn panel: their views for their view models.
            locator.Register<ReactiveUI.IViewFor<HomeWebContentViewModel>>(() => new Views.HomeWebContentView());
            locator.Register<ReactiveUI.IViewFor<NotificationWebViewModel>>(() => new Views.NotificationWebView());
            locator.Register<ReactiveUI.IViewFor<TutorialViewModel>>(() => new Views.TutorialView());
            locator.Register<ReactiveUI.IViewFor<MyGameViewModel>>(() => new Views.MyGameView());
            locator.Register<ReactiveUI.IViewFor<AllGameViewModel>>(() => new Views.AllGameView());
            locator.Register<ReactiveUI.IViewFor<InstalledGameViewModel>>(() => new Views.InstalledGameView());
            locator.Register<ReactiveUI.IViewFor<PurpleOnViewModel>>(() => new Views.PurpleOnView());
            // The screen lock's view, shown in the adorner host.
            locator.Register<ReactiveUI.IViewFor<ScreenLockViewModel>>(() => new Views.ScreenLockView());
            // The navigation of the main shell that hosts it (its menu items are WPF types), with the chat bot's and the
            // notice board's badges, and its view.
            Lazy<T> LazyOf<T>() => new Lazy<T>(() => Locator.Current.GetService<T>());
            // A constant factory: each call builds a new navigation view model for the screen it
            // is given, with its services resolved lazily.
            locator.RegisterConstant<Func<ReactiveUI.IScreen, MainNavigationViewModel>>(screen => new MainNavigationViewModel(LazyOf<IAdvertisementService>(),
                LazyOf<MenuStatusHandlerManager>(), LazyOf<IGameRequestService>(), LazyOf<ILogHandler>(), LazyOf<IMenuStorageService>(), LazyOf<INavigationViewContext>(),
                LazyOf<IDimmingNativeService>(), LazyOf<ISpecialTooltipService>(), LazyOf<IWebContentsController>(), LazyOf<ICustomerChatBotService>(),
                LazyOf<INewPostInquiryService>(), screen));
            locator.Register<ReactiveUI.IViewFor<MainNavigationViewModel>>(() => new Views.MainNavigationView());
            // The game order and alarm tabs' views.
            locator.Register<ReactiveUI.IViewFor<ViewModels.Settings.GameOrderSettingViewModel>>(() => new Views.Settings.GameOrderSettingView());
            locator.Register<ReactiveUI.IViewFor<ViewModels.Settings.AlarmSettingViewModel>>(() => new Views.Settings.AlarmSettingView());
            // The game home, control and progress: their views for their view models.
            locator.Register<ReactiveUI.IViewFor<GameHomeViewModel>>(() => new Views.GameHomeView());
            locator.Register<ReactiveUI.IViewFor<GameControlViewModel>>(() => new Views.GameControlView());
            locator.Register<ReactiveUI.IViewFor<GameProgressViewModel>>(() => new Views.GameProgressView());
            // The update center's view.
            locator.Register<ReactiveUI.IViewFor<UpdateCenterViewModel>>(() => new Views.UpdateCenterView());
            // The tooltip view for its view model; the other views beside it have no view model of theirs.
            locator.Register<ReactiveUI.IViewFor<ToolTipViewModel>>(() => new Views.ToolTipView());
            // The shell's phases change on the UI thread, which its window follows.
            locator.RegisterConstant<Action<Action>>(action => System.Windows.Application.Current.Dispatcher.InvokeAsync(action));
            // The ad popup's window, opened on the UI thread over the main window.
            locator.RegisterConstant<Action<AdvertisementViewModel>>(viewModel => System.Windows.Application.Current.Dispatcher.Invoke(() =>
                new Windows.AdvertisementWindow(viewModel) { Owner = System.Windows.Application.Current.MainWindow }.Show()));
            // The message boxes of the dialog service, each in its window (MessageBoxWindow.ShowAsync).
            locator.RegisterConstant<Func<MessageBoxViewModel, System.Threading.Tasks.Task>>(Windows.MessageBoxWindow.ShowAsync);
            // The setting page, which takes its tabs from here, and its view; a setting menu
            // that leads to the page's type shows it. The general tab needs the dialog service and the navigation of the view side.
            locator.Register(() => new ViewModels.Settings.GeneralSettingViewModel(Locator.Current.GetService<AppSettingService>(), Locator.Current.GetService<AppManager>(),
                Locator.Current.GetService<MvvmDialogs.IDialogService>(), Locator.Current.GetService<IAppLanguageController>(), Locator.Current.GetService<ILogDHandler>(),
                navigationViewContext, Locator.Current.GetService<IPurpleZoneAgentService>(), Locator.Current.GetService<SelfUpdateContext>()));
            // The controller tab gets the game pad service and the agent.
            locator.Register(() => new ViewModels.Settings.ControllerSettingViewModel(Locator.Current.GetService<AppSettingService>(), Locator.Current.GetService<ILogHandler>(),
                Locator.Current.GetService<IGamePadService>(), Locator.Current.GetService<IPurpleZoneAgentService>()));
            // The alarm tab gets the app settings and the box service.
            locator.Register(() => new ViewModels.Settings.AlarmSettingViewModel(Locator.Current.GetService<AppSettingService>(), Locator.Current.GetService<IPurpleBoxService>()));
            // The setting navigation gets the navigation context and the user's games.
            locator.Register(() => new SettingNavigationViewModel(navigationViewContext, Locator.Current.GetService<IMyGameService>()));
            locator.Register<ReactiveUI.IViewFor<SettingNavigationViewModel>>(() => new Views.Settings.SettingNavigationView());
            // The PurpleOn panel and my page (with its account list), which the navigation's menus lead to; they hold WPF types.
            locator.Register(() => new PurpleOnViewModel(Locator.Current.GetService<ILogHandler>(), Locator.Current.GetService<IPurpleOnService>(),
                Locator.Current.GetService<LanguageChangedHandler>(), Locator.Current.GetService<IGameInfoManager>(), Locator.Current.GetService<IGameDataService>(),
                Locator.Current.GetService<PurpleOnContext>()));
            // My page gets the account list view model at build time, a new one each time, since
            // AccountListViewModel is registered with Register.
            locator.Register(() => new MyPageViewModel(Locator.Current.GetService<ChromiumWebBrowserManager>(), Locator.Current.GetService<MvvmDialogs.IDialogService>(),
                Locator.Current.GetService<ILogHandler>(), Locator.Current.GetService<IMainUserInfoService>(), navigationViewContext,
                Locator.Current.GetService<IPurpleBoxService>(), Locator.Current.GetService<IWebContentsController>(), Locator.Current.GetService<AccountListViewModel>()));
            // A game menu leads to the game home, made for each menu with its own panels. The browser
            // handler, cloud sync and identification services have no implementation (their members aren't called),
            // the language changed handler none registered (it has no member).
            T Service<T>() => Locator.Current.GetService<T>();
            // Static: it tells the game menu provider which view model type a game menu opens.
            GameMenuProvider.GameContentViewModelType = typeof(GameHomeViewModel);
            // Each game home gets new progress, setting and multi-play view models, since all
            // three are registered with Register.
            locator.Register(() => new GameHomeViewModel(Service<IOpenBrowserHandler>(), Service<ChromiumWebBrowserManager>(), Service<IMaintenanceHandler>(),
                navigationViewContext, Service<GameProgressViewModel>(), Service<GameSettingViewModel>(), Service<MultiPlayViewModel>()));
            // The last argument is the Service method group, not a view model, so the progress
            // view model can make a new options view model each time it calls it. Each progress
            // view model also gets a new maintenance monitor.
            locator.Register(() => new GameProgressViewModel(Service<ICloudFileSyncController>(), Service<IGameCharacterManager>(), Service<IGameChecker>(),
                Service<IGameContentsController>(), Service<IGameContext>(), Service<IGameInfoManager>(),
                new GameMaintenanceMonitor(Service<ILogHandler>(), Service<IMaintenanceHandler>()), Service<IGamePlayManager>(), Service<IGameRequestService>(),
                Service<IGameServiceStatusProvider>(), Service<IGameUserCharacterHandler>(), Service<IGameUserContext>(), Service<IIdentificationService>(),
                Service<LanguageChangedHandler>(), Service<ILogDHandler>(), Service<ILogHandler>(), Service<IMyGameService>(), Service<IProgressContextManager>(),
                Service<IReservedInstallationService>(), Service<SelfUpdateContext>(), Service<ZalvoMex.Services.UpdateCenter.IUpdateCenterTaskHandler>(),
                Service<IUserSettingContext>(), Service<IWebContentsController>(), Service<INavigateService>(), Service<GameInstallationOptionsViewModel>));
            // The game setting panel takes the checker, the contents controller, the play manager,
            // the progress contexts and the self-update context.
            locator.Register(() => new GameSettingViewModel(Service<IGameChecker>(), Service<IGameContentsController>(), Service<IGamePlayManager>(),
                Service<IProgressContextManager>(), Service<SelfUpdateContext>()));
            // Multi-play resolves the user and character services and the PurpleOn account sync
            // for each new view model.
            locator.Register(() => new MultiPlayViewModel(Service<IGameCharacterManager>(), Service<IGameInfoManager>(), Service<IGamePlayManager>(),
                Service<IGameUserCharacterHandler>(), Service<IGameUserContext>(), Service<IGameUserProvider>(), Service<IIdentificationService>(),
                Service<ILogHandler>(), Service<INavigateService>(), Service<IProgressContextManager>(), Service<IPurpleOnAccountSyncService>(),
                Service<ISubUserInfoService>()));
        }
    }
}
