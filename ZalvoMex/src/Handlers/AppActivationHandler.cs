using System;
using Formula.Services.Log.Handlers;
using Formula.Storage;
using ZalvoMex.Infrastructure;
using ZalvoMex.Managers;
using ZalvoMex.Services;
using ZalvoMex.Services.Game;
using ZalvoMex.Services.Menu;
using ZalvoMex.Services.PurpleOn;

namespace ZalvoMex.Handlers
{
    public class AppActivationHandler : ArgumentHandlerBase
    {
        #region Fields

        private readonly Lazy<IAppConfigurationService> _appConfigurationService;

        private readonly Lazy<IAppLanguageController> _appLanguageController;

        private readonly Lazy<IFileStorageService> _fileStorageService;

        private readonly Lazy<IFreeApiService> _freeApiService;

        private readonly Lazy<IRoleOptionProvider> _roleOptionProvider;

        private readonly Lazy<IIpcService> _ipcService;

        private readonly Lazy<ILogHandler> _logHandler;

        private readonly Lazy<ISystemTrayService> _systemTrayService;

        /// <summary>
        /// Makes sure the activation work runs only once.
        /// </summary>
        private bool _activated;

        #endregion

        public AppActivationHandler(Lazy<IAppConfigurationService> appConfigurationService, Lazy<IAppLanguageController> appLanguageController,
                                    Lazy<IFileStorageService> fileStorageService, Lazy<IFreeApiService> freeApiService, Lazy<IRoleOptionProvider> roleOptionProvider,
                                    Lazy<IIpcService> ipcService, Lazy<ILogHandler> logHandler, Lazy<ISystemTrayService> systemTrayService, Lazy<AppManager> appManager,
                                    Lazy<IEntryFlowNavigator> entryFlowNavigator, Lazy<IGameInfoManager> gameInfoManager, Lazy<IGameRequestService> gameRequestService,
                                    Lazy<INavigationViewContext> navigationViewContext, Lazy<IPurpleOnService> purpleOnService)
            : base(appManager, entryFlowNavigator, gameInfoManager, gameRequestService, navigationViewContext, purpleOnService, systemTrayService)
        {
            _appConfigurationService = appConfigurationService;
            _appLanguageController = appLanguageController;
            _fileStorageService = fileStorageService;
            _freeApiService = freeApiService;
            _roleOptionProvider = roleOptionProvider;
            _ipcService = ipcService;
            _logHandler = logHandler;
            _systemTrayService = systemTrayService;
        }

        /// <summary>
        /// An activation of the launcher (a later start's arguments over the pipe): the activation's work runs if the
        /// start has not run it, then each hands its arguments on.
        /// </summary>
        public void Activate(IExecutingOptions options)
        {
            Initialize();
            _logHandler.Value.Debug($"Activated: app group '{options.AppGroupCode}', game '{options.GameId}', uninstall '{options.UninstallGameId}', push '{options.PushCommand}'");
            HandleArguments(options);
        }

        /// <summary>
        /// The activation's work, once: the tray icon. The first start runs it as its window opens; its own arguments
        /// wait for the games, and lead from the main shell's open (IEntryMenuHandler).
        /// </summary>
        public void Initialize()
        {
            if (_activated)
                return;
            _activated = true;
            _systemTrayService.Value?.Create();
        }
    }
}
