namespace ZalvoMex.Services
{
    using System;
    using System.Management;

    using Formula.Data.Game;
    using Formula.Services.Log.Handlers;

    using Newtonsoft.Json;

    using ZalvoMex.Handlers;
    using ZalvoMex.Managers;
    using ZalvoMex.Models;

    using Formula.Core;
    using Formula.Core.Helpers;

    using ZalvoMex.Core.Enums;
    using ZalvoMex.Extensions;
    using ZalvoMex.Infrastructure;

    /// <summary>
    /// Aggregates general, alarm, controller and autorun settings plus per-build game settings.
    /// </summary>
    public class AppSetting
    {
        private readonly Lazy<AppSettingService> _appSettingService;

        private readonly Lazy<GameSettingHandler> _gameSettingHandler;

        private readonly Lazy<IGameInfoManager> _gameInfoManager;

        private readonly IExtendedManager<BuildId, GameSetting> _gameSettingManager;

        private GeneralSetting _generalSetting;

        private AlarmSetting _alarmSetting;

        private ControllerSetting _controllerSetting;

        private IsInternetCafe _isInternetCafe;

        private readonly AutorunSetting _autorunSetting;
    }
}
