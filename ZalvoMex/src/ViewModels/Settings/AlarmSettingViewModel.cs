/*
 * Edits and saves the alarm setting. The constructor works out the platform from whether the
 * setting service holds an item under the emulator configuration key. On the cloud platform it
 * hides the chat setting. It also links the theme option's IsChecked changes to the volume option.
 * Saving first stores the setting through the base class, then sends the chat module a command
 * built from the alarm values just stored.
 */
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
using Formula.View.Core;
using Formula.Agents.Models;
using ReactiveUI;
using System.Threading.Tasks;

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
            // The setting service is resolved from the container here rather than passed in. A
            // null item for the emulator key means the local "PC" platform.
            var settingService = IoC.Resolve<ISettingService>();
            var spurpleLabService = settingService.GetSettingItemByType(EmulatorConfig.Key);
            PLATFORM = spurpleLabService == null ? "PC" : "CloudPC";

            // PLATFORM is only ever "PC" or "CloudPC", so the chat setting is hidden only on
            // "CloudPC".
            ShowPurpleTalkSetting = !PLATFORM.Equals("CloudPC");

            // Only changes to the theme option's IsChecked get through the filter. Each one hands
            // the new value to the volume option, and changes to any other property are dropped.
            Observable.FromEventPattern(OptionAlarmThemeViewModel, nameof(OptionAlarmThemeViewModel.PropertyChanged))
                .Where(x => x.EventArgs is PropertyChangedEventArgs args && args.PropertyName == nameof(OptionAlarmThemeViewModel.IsChecked))
                .Subscribe(async x => await OptionAlarmVolumeViewModel.OnAlarmThemeChangedAsync(OptionAlarmThemeViewModel.IsChecked));
        }

        #region NotifyProperty

        private bool _showPurpleTalkSetting;

        public bool ShowPurpleTalkSetting { get => _showPurpleTalkSetting; private set => this.RaiseAndSetIfChanged(ref _showPurpleTalkSetting, value); }
        #endregion

        #region Commands

        private ICommand _alarmSettingSaveCommand;
        /// <summary>
        /// The command is built on the first read and reused after that. It runs the async save.
        /// </summary>
        public ICommand AlarmSettingSaveCommand => _alarmSettingSaveCommand ?? (_alarmSettingSaveCommand = CommandFactory.Create(() => OnAlarmSettingSaveAction()));
        #endregion

        /// <summary>
        /// "CloudPC" where the launcher is given an emulator setting, else "PC".
        /// </summary>
        private readonly string PLATFORM;

        public OptionAlarmThemeViewModel OptionAlarmThemeViewModel { get; } = new OptionAlarmThemeViewModel();

        public OptionVolumeViewModel OptionAlarmVolumeViewModel { get; } = new OptionVolumeViewModel();

        /// <summary>
        /// Writes the alarm setting, then tells the chat module whether to push its alarms and where.
        /// </summary>
        private async Task OnAlarmSettingSaveAction()
        {
            // The setting is stored before the command is sent. If the send throws, the stored
            // setting stays as written.
            OnCommandSettingAction();
            await _purpleBoxService.SendPurpleTalkSettingCommandAsync(new PurpleTalkSettingCommand { PushNotifyState = Setting.UseAlarm, PushPosition = Setting.AlarmPosition });
        }
    }
}
