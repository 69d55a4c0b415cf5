namespace ZalvoMex.Services
{
    using System;
    using System.Threading.Tasks;

    using Formula.Data.Game;
    using Formula.Domain;
    using Formula.Services.Log.Handlers;

    using ZalvoMex.Models;
    using ZalvoMex.Handlers;
    using ZalvoMex.Models.GameUsers;
    using ZalvoMex.Managers;
    using ZalvoMex.Services.Dialog;
    using ZalvoMex.Services.Game;

    using ZalvoMex.Core.Enums;

    /// <summary>
    /// Applies setting changes to the app and reacts when a game closes.
    /// </summary>
    public class AppSettingProcessor
    {
        private readonly AppManager _appManager;

        private readonly AppSetting _appSetting;

        private readonly IDialogMessageService _dialogMessageService;

        private readonly ILogHandler _logHandler;

        private readonly object _lock = new object();

        private readonly ISystemTrayService _systemTrayService;

        private readonly IGameUserContext _gameUserContext;

        private readonly IGamePlayMonitor _gamePlayMonitor;

        private readonly IGameInfoManager _gameInfoManager;

        /// <summary>
        /// Stops the game-closed handling from running again while it is already in progress.
        /// </summary>
        private bool _isProcessingGameClosed;

        private EventHandler<EventArgs> _gameClosedHandler;

        public AppSettingProcessor(AppManager appManager, AppSetting appSetting, IDialogMessageService dialogMessageService, ILogHandler logHandler, ISystemTrayService systemTrayService, IGameUserContext gameUserContext, IGamePlayMonitor gamePlayMonitor, IGameInfoManager gameInfoManager)
        {
            _appManager = appManager;
            _appSetting = appSetting;
            _dialogMessageService = dialogMessageService;
            _logHandler = logHandler;
            _systemTrayService = systemTrayService;
            _gameUserContext = gameUserContext;
            _gamePlayMonitor = gamePlayMonitor;
            _gameInfoManager = gameInfoManager;
            _gameClosedHandler = OnGameClosed;
            _gamePlayMonitor.GameUserMonitoringStopped += (sender, e) => _gameClosedHandler(sender, e);
        }

        /// <summary>
        /// The window's close button follows the general setting: the launcher goes to the tray, or the program ends
        /// through its exit (the modules, the agent, the buffered page views).
        /// </summary>
        public Task CloseAsync()
        {
            if (_appSetting.GeneralSetting.CloseButtonAppBehavior == CloseButtonAppBehavior.Exit)
                return _appManager.ShutdownAsync();
            _systemTrayService.Minimize();
            return Task.CompletedTask;
        }

        /// <summary>
        /// A game started: the launcher goes to the tray where the general setting says so.
        /// </summary>
        public void ProcessGameStarted()
        {
            if (_appSetting.GeneralSetting.StartGameAppBehavior == StartGameAppBehavior.MinimizeToTray)
                _systemTrayService.Minimize();
        }

        /// <summary>
        /// A game closed: once no game plays, a launcher that went to the tray at the start comes back.
        /// </summary>
        private void OnGameClosed(object sender, EventArgs e)
        {
            lock (_lock)
            {
                if (_isProcessingGameClosed)
                    return;
                _isProcessingGameClosed = true;
            }

            try
            {
                _logHandler.Debug($"[AppSettingProcessor] a game closed; still playing: {_gamePlayMonitor.IsAnyPlayingGame}");
                if (!_gamePlayMonitor.IsAnyPlayingGame && _appSetting.GeneralSetting.StartGameAppBehavior == StartGameAppBehavior.MinimizeToTray)
                    _systemTrayService.Normalize();
            }
            finally
            {
                _isProcessingGameClosed = false;
            }
        }
    }
}
