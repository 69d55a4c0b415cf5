namespace ZalvoMex.Services
{
    using System;

    using Formula.Data.Game;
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
        }
    }
}
