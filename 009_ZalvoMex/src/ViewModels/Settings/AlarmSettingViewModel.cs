using System;
using System.ComponentModel;
using System.Reactive.Concurrency;
using System.Reactive.Linq;
using System.Windows.Input;
using Formula.Core.Extensions;
using ZalvoMex.ViewModels.Bases;
using ZalvoMex.Models;
using ZalvoMex.Services;
using Formula.Utilities;
using ZalvoMex.Services.Agent;
using Formula.Services.Platform;
using Formula.Core.IoC;

namespace ZalvoMex.ViewModels.Settings
{
    public partial class AlarmSettingViewModel : SettingViewModelBase<AlarmSetting>
    {
        private readonly IPurpleBoxService _purpleBoxService;

        public AlarmSettingViewModel(
            AppSettingService appSettingService,
            IPurpleBoxService purpleBoxService)
            : base(appSettingService)
        {
            _purpleBoxService = purpleBoxService;
            var settingService = IoC.Resolve<ISettingService>();
            var spurpleLabService = settingService.GetSettingItemByType(EmulatorConfig.Key);
            // The platform is "CloudPC" when an emulator setting exists, else "PC"; the talk
            // setting is hidden on CloudPC.
            PLATFORM = spurpleLabService == null ? "PC" : "CloudPC";

            ShowPurpleTalkSetting = !PLATFORM.Equals("CloudPC");

            // Only changes to IsChecked on the theme option pass on to the volume option.
            Observable.FromEventPattern(OptionAlarmThemeViewModel, nameof(OptionAlarmThemeViewModel.PropertyChanged))
                .Where(x => x.EventArgs is PropertyChangedEventArgs args && args.PropertyName == nameof(OptionAlarmThemeViewModel.IsChecked))
                .Subscribe(async x => await OptionAlarmVolumeViewModel.OnAlarmThemeChangedAsync(OptionAlarmThemeViewModel.IsChecked));
        }

        #region NotifyProperty

        private bool _showPurpleTalkSetting;
        #endregion

        #region Commands

        private ICommand _alarmSettingSaveCommand;
        public ICommand AlarmSettingSaveCommand => _alarmSettingSaveCommand ?? (_alarmSettingSaveCommand = CommandFactory.Create(() => OnAlarmSettingSaveAction()));
        #endregion

    }
}
