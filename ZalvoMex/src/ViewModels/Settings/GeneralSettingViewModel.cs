/*
 * Backs the general settings tab: saving, resetting to defaults, opening the language view and the
 * log folder, and showing the launcher's update state and the in-game overlay choice. Each time
 * the tab opens, OnOpened refreshes the version status and the overlay flag from the self-update
 * context and the zone agent. The save stores the setting through the base class and sends the
 * language to two services. It then pushes the overlay choice to the agent only when that choice
 * differs from the agent's value. UseInGameOverlay is held in this view model and sent to the
 * agent; it is not written through the setting service.
 */
using System.Windows.Input;
using ZalvoMex.ViewModels.Bases;
using Formula.Utilities;
using Formula.Core.Extensions;
using Formula.Core.IoC;
using MvvmDialogs;
using ZalvoMex.Services;
using ZalvoMex.Cef;
using ZalvoMex.Handlers;
using ZalvoMex.Models;
using ZalvoMex.Services.Agent;

namespace ZalvoMex.ViewModels.Settings
{
    using System;
    using System.Diagnostics;
    using System.IO;
    using System.Threading.Tasks;
    using ReactiveUI;
    using Formula.View.Core;
    using ZalvoMex.Infrastructure;
    using ZalvoMex.Services.SelfUpdate;

    public partial class GeneralSettingViewModel : SettingViewModelBase<GeneralSetting>
    {
        private readonly IAppLanguageController _appLanguageController;

        private readonly AppManager _appManager;

        private readonly IDialogService _dialogService;

        private readonly ILogDHandler _logDHandler;

        private readonly INavigationViewContext _navigationViewContext;

        private readonly IPurpleZoneAgentService _purpleZoneAgentService;

        private readonly SelfUpdateContext _selfUpdateContext;

        public GeneralSettingViewModel(AppSettingService appSettingService, AppManager appManager, IDialogService dialogService, IAppLanguageController appLanguageController, ILogDHandler logDHandler, INavigationViewContext navigationViewContext, IPurpleZoneAgentService purpleZoneAgentService, SelfUpdateContext selfUpdateContext)
            : base(appSettingService)
        {
            _appManager = appManager;
            _appLanguageController = appLanguageController;
            _logDHandler = logDHandler;
            _navigationViewContext = navigationViewContext;
            _purpleZoneAgentService = purpleZoneAgentService;
            _dialogService = dialogService;
            
            _selfUpdateContext = selfUpdateContext;

            // Each command wraps a private action. The save and reset write the setting through
            // the base class's OnCommandSettingAction.
            GeneralSettingSaveCommand = CommandFactory.Create(() => OnGeneralSettingSaveAction());
            GetLogFileCommand = CommandFactory.Create(() => OnGetLogFileAction());
            InitPurpleCommand = CommandFactory.Create(() => OnInitPurpleAction());
            // Only opens the language view through navigation; this command itself stores nothing.
            ChangeLanguageCommand = CommandFactory.Create(() => _navigationViewContext.OpenChangeLanguageView());
        }

        #region NotifyProperty

        private PurpleVersionStatus _purpleVersionStatus;

        private bool _showPurpleVersionNotification;

        private bool _useInGameOverlay;

        public PurpleVersionStatus PurpleVersionStatus { get => _purpleVersionStatus; private set => this.RaiseAndSetIfChanged(ref _purpleVersionStatus, value); }

        public bool ShowPurpleVersionNotification { get => _showPurpleVersionNotification; private set => this.RaiseAndSetIfChanged(ref _showPurpleVersionNotification, value); }

        /// <summary>
        /// The setter is public so the view can toggle the value. The value reaches the agent only
        /// when the save command runs.
        /// </summary>
        public bool UseInGameOverlay { get => _useInGameOverlay; set => this.RaiseAndSetIfChanged(ref _useInGameOverlay, value); }

        #endregion

        #region Commands

        public ICommand GeneralSettingSaveCommand { get; }

        public ICommand GetLogFileCommand { get; }

        public ICommand InitPurpleCommand { get; }
        #endregion

        #region Methods

        /// <summary>
        /// The launcher's version state and the agent's overlay choice are read each time the tab opens.
        /// </summary>
        public override void OnOpened()
        {
            base.OnOpened();
            // A minor self-update that is Updating takes precedence, then an available newer
            // version, else the launcher is up to date. For example, an update in progress while a
            // newer version exists still shows UpdatingVersion.
            PurpleVersionStatus = _selfUpdateContext.MinorSelfUpdateStatus == SelfUpdateStatus.Updating ? PurpleVersionStatus.UpdatingVersion
                : _selfUpdateContext.IsLatestVersionAvailable ? PurpleVersionStatus.LatestVersionAvailable : PurpleVersionStatus.LatestVersion;
            ShowPurpleVersionNotification = _selfUpdateContext.ShowLatestVersionNotification;
            UseInGameOverlay = _purpleZoneAgentService.UseInGameOverlay;
        }

        /// <summary>
        /// Writes the setting (the language with it), then tells the agent and the overlay agent the language and, when it
        /// changed, the agent the overlay choice.
        /// </summary>
        private async Task OnGeneralSettingSaveAction()
        {
            OnCommandSettingAction();
            // This service is resolved from the container at save time and called without
            // awaiting. The zone agent call that follows is awaited.
            IoC.Resolve<Services.PurpleOn.IPurpleOnService>().SendPurpleLanguage(Setting.AppLanguage.ToString());
            await _purpleZoneAgentService.SendPurpleLanguageAsync(Setting.AppLanguage.ToString());
            // Compared with the agent's current value, so an unchanged choice sends nothing.
            if (_useInGameOverlay != _purpleZoneAgentService.UseInGameOverlay)
                await _purpleZoneAgentService.SetUseInGameOverlayAsync(_useInGameOverlay, false);
        }

        /// <summary>
        /// Opens the folder that holds the log files (the program's own, where the start points the log).
        /// </summary>
        private void OnGetLogFileAction() => Process.Start(AppDomain.CurrentDomain.BaseDirectory);

        /// <summary>
        /// Puts the general setting back to its defaults and writes it.
        /// </summary>
        private void OnInitPurpleAction()
        {
            // Only the language and the install path are reset. Every other member of the setting
            // keeps its current value.
            Setting.AppLanguage = SettingDefaultValue.General.AppLanguage;
            Setting.GameInstallPath = SettingDefaultValue.General.GameInstallPath;
            // Stored at once, so the reset does not wait for the save command.
            OnCommandSettingAction();
        }

        #endregion

        public ICommand ChangeLanguageCommand { get; }
    }
}
