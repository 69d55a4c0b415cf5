/*
 * Gives lazy access to the app's stored settings and holds whether the launcher runs in an
 * internet cafe. Collaborators are resolved from the Splat locator on first use, so an instance
 * can be built before they are registered. Each setting object is read once from the setting
 * service and then kept for the life of the instance.
 */
namespace ZalvoMex.Services
{
    using System;
    using System.Management;
    using System.Threading.Tasks;

    using Formula.Data.Game;
    using Formula.Services.Log.Handlers;

    using Newtonsoft.Json;

    using Splat;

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

        private readonly Lazy<IFreeApiService> _freeApiService;

        private GeneralSetting _generalSetting;

        private AlarmSetting _alarmSetting;

        private ControllerSetting _controllerSetting;

        /// <summary>
        /// Holds the enum's default until UpdateInternetCafeAsync has run; IsInternetCafe reads
        /// true only after the platform has said so.
        /// </summary>
        private IsInternetCafe _isInternetCafe;

        private readonly AutorunSetting _autorunSetting;

        public AppSetting(IExtendedManager<BuildId, GameSetting> gameSettingManager, AutorunSetting autorunSetting)
        {
            _appSettingService = new Lazy<AppSettingService>(() => Locator.Current.GetService<AppSettingService>());
            _gameSettingHandler = new Lazy<GameSettingHandler>(() => Locator.Current.GetService<GameSettingHandler>());
            _gameInfoManager = new Lazy<IGameInfoManager>(() => Locator.Current.GetService<IGameInfoManager>());
            _freeApiService = new Lazy<IFreeApiService>(() => Locator.Current.GetService<IFreeApiService>());
            _gameSettingManager = gameSettingManager;
            _autorunSetting = autorunSetting;
        }

        /// <summary>
        /// Caches the object the setting service keeps. SaveSetting maps changes into that same
        /// object, so saved changes show here without a reload.
        /// </summary>
        public GeneralSetting GeneralSetting => _generalSetting ?? (_generalSetting = _appSettingService.Value.GetSetting<GeneralSetting>());

        /// <summary>
        /// Whether the launcher runs in an internet cafe, as last found out.
        /// </summary>
        public bool IsInternetCafe => _isInternetCafe == Core.Enums.IsInternetCafe.True;

        /// <summary>
        /// Asks the platform whether the launcher runs in an internet cafe; an ask that fails is kept as an error.
        /// </summary>
        public async Task UpdateInternetCafeAsync()
        {
            try
            {
                // The platform is asked on each call, and the field is overwritten every time.
                _isInternetCafe = (await _freeApiService.Value.GetInternetCafeAsync()).IsInternetCafe ? Core.Enums.IsInternetCafe.True : Core.Enums.IsInternetCafe.False;
            }
            catch (Exception)
            {
                // Any exception, network or other, is kept as Error, which IsInternetCafe reads as
                // false.
                _isInternetCafe = Core.Enums.IsInternetCafe.Error;
            }
        }

        /// <summary>
        /// Read and cached the same way as GeneralSetting.
        /// </summary>
        public AlarmSetting AlarmSetting => _alarmSetting ?? (_alarmSetting = _appSettingService.Value.GetSetting<AlarmSetting>());
    }
}
