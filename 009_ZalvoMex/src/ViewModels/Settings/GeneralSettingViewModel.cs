using System.Windows.Input;
using ZalvoMex.ViewModels.Bases;
using ZalvoMex.Configuration;
using Formula.Utilities;
using Formula.Core.Extensions;
using Formula.Core.IoC;
using MvvmDialogs;
using ZalvoMex.Services;
using Formula.Core.Diagnostics;
using ZalvoMex.Cef;
using ZalvoMex.Handlers;
using ZalvoMex.Models;
using ZalvoMex.Services.Agent;
using ZalvoMex.Services.Analytics;

namespace ZalvoMex.ViewModels.Settings
{
    using System.IO;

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

            // The save, log-file and reset commands all go through handlers on this class; the
            // language command only opens the change-language view.
            GeneralSettingSaveCommand = CommandFactory.Create(() => OnGeneralSettingSaveAction());
            GetLogFileCommand = CommandFactory.Create(() => OnGetLogFileAction());
            InitPurpleCommand = CommandFactory.Create(() => OnInitPurpleAction());
            ChangeLanguageCommand = CommandFactory.Create(() => _navigationViewContext.OpenChangeLanguageView());
        }

        #region NotifyProperty

        private PurpleVersionStatus _purpleVersionStatus;

        private bool _showPurpleVersionNotification;

        private bool _useInGameOverlay;


        #endregion

        #region Commands

        public ICommand GeneralSettingSaveCommand { get; }

        public ICommand GetLogFileCommand { get; }

        public ICommand InitPurpleCommand { get; }
        #endregion

        #region Methods


        #endregion

        public ICommand ChangeLanguageCommand { get; }
    }
}
