using DynamicData;
using DynamicData.Binding;
using Formula.Modules.Input.GamePad;
using Formula.Services.Log.Handlers;
using Formula.Services.Platform.Game;
using ZalvoMex.Core.Applications;
using ZalvoMex.Core.Constants;
using ZalvoMex.Core.Domain.Services.Generic;
using ZalvoMex.Diagnostics.Logging;
using ZalvoMex.Localization.Resx;
using ZalvoMex.Managers;
using ZalvoMex.Models;
using ZalvoMex.Services;
using ZalvoMex.Services.Agent;
using ZalvoMex.Services.Setting;
using ZalvoMex.Services.WebService;
using ZalvoMex.ViewModels.Bases;
using ZalvoMex.ViewModels.Popups;
using ZalvoMex.Views.Containers;
using ZalvoMex.Views.Popups;

namespace ZalvoMex.ViewModels.Settings
{
    /// <summary>
    /// Settings view model for controllers; it lists connected gamepads and a description.
    /// </summary>
    public class ControllerSettingViewModel : SettingViewModelBase<ControllerSetting>
    {
        private readonly ILogHandler _logHandler;
        private readonly IGamePadService _gamePadService;
        private readonly IPurpleZoneAgentService _purpleZoneAgentService;
        /// <summary>
        /// Connection flag and count, kept in sync with the gamepad service.
        /// </summary>
        private bool _hasConnectedGamePad;
        private int _connectedGamePadCount;
        private string _gamePadInfoDescription;
        /// <summary>
        /// Public field, not a property; it holds the gamepad list for binding.
        /// </summary>
        public IObservableCollection<GamePadInformation> GamePadInfos;
    }
}
