/*
 * Drives a game's progress panel. It offers install, update, file check, pause and resume, play,
 * reserve, uninstall and reinstall commands for the current GameInfo, plus a list of the builds in
 * its group. GameInfo is set either through GroupId or through the game context's selection event.
 * Its setter fetches the build's update status context and main user, reloads the build list with
 * the current build marked, and shows the list when the group has more than one build. Choosing
 * another build in the list sends a GameBuildChangeRequest, and the selection event that follows
 * sets GameInfo on the UI thread. Commands read _gameInfo and _mainGameUser when they run, not
 * when they are created.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Reactive.Concurrency;
using System.Threading.Tasks;
using System.Windows.Input;
using DynamicData.Binding;
using Formula.Data.Game;
using Formula.Services.Platform.Services;
using Formula.Services.Log.Handlers;
using Formula.View.Core;
using ZalvoMex.Handlers;
using ZalvoMex.Managers;
using ZalvoMex.Models;
using ZalvoMex.Models.GameUsers;
using ZalvoMex.PolicyValidator;
using ZalvoMex.Services;
using ZalvoMex.Services.Game;
using ZalvoMex.Services.Install;
using ZalvoMex.Services.UpdateCenter;
using ZalvoMex.Services.WebService;
using Formula.Data.GameServices;
using ReactiveUI;

namespace ZalvoMex.ViewModels
{
    public class GameProgressViewModel : CALVENIXViewModelBase
    {
        private const int InitialGracePeriodSeconds = 3;

        private readonly ICloudFileSyncController _cloudFileSyncController;
        private readonly IGameCharacterManager _gameCharacterManager;
        private readonly IGameChecker _gameChecker;
        private readonly IGameContentsController _gameContentsController;
        private readonly IGameContext _gameContext;
        private readonly IGameInfoManager _gameInfoManager;
        private readonly GameMaintenanceMonitor _gameMaintenanceMonitor;
        private readonly IGamePlayManager _gamePlayManager;
        private readonly IGameRequestService _gameRequestService;
        private readonly IGameServiceStatusProvider _gameServiceStatusProvider;
        private readonly IGameUserCharacterHandler _gameUserCharacterHandler;
        private readonly IGameUserContext _gameUserContext;
        private readonly IIdentificationService _identificationService;
        private readonly LanguageChangedHandler _languageChangedHandler;
        private readonly ILogDHandler _logDHandler;
        private readonly ILogHandler _logHandler;
        private readonly IMyGameService _myGameService;
        private readonly IProgressContextManager _progressContextManager;
        private readonly IReservedInstallationService _reservedInstallationService;
        private readonly SelfUpdateContext _selfUpdateContext;
        private readonly IUpdateCenterTaskHandler _updateCenterTaskHandler;
        private readonly IUserSettingContext _userSettingContext;
        private readonly IWebContentsController _webContentsController;

        private bool _canUninstall;

        private CloudSyncDisplayStatus _cloudSyncDisplayStatus;

        private IObservableCollection<SelectableItem<GameInfo>> _developmentBuild;

        private IObservableCollection<SelectableItem<GameInfo>> _gameBuild;

        private GameInfo _gameInfo;

        private GameServiceStatus _gameServiceStatus;

        private IDisposable _gameServiceStatusDisposable;

        private GameSetting _gameSetting;

        private bool _isInitialGracePeriodElapsed;

        private bool _isInitialGraceTimerStarted;

        private bool _isInstalled;

        private bool _isOpenMultiPlay;
        /// <summary>
        /// Set while the GameInfo setter rebuilds the list, so that the SelectedGameBuild setter
        /// does not send a build change request for a selection made here.
        /// </summary>
        private bool _isSelectedGameBuildChanging;

        private bool _isSupportCloudSaving;

        private bool _isUpdating;

        private IObservableCollection<SelectableItem<GameInfo>> _liveBuild;

        private GameGroupLoadState _loadState;

        private GameUser _mainGameUser;

        private TimeSpan _maintenanceRemainingTime;

        private int _multiplayAccountMaxCount;

        private PlayStatus _playStatus;

        private IProgressContext _progressContext;

        private IObservableCollection<SelectableItem<GameInfo>> _qaBuild;

        private bool _resetGameSubscription;

        private SelectableItem<GameInfo> _selectedGameBuild;

        private bool _showGameBuildList;

        private bool _showGameRatingTitle;

        private bool _showMaintenanceTime;

        private IUpdateStatusContext _updateStatusContext;

        private IObservableCollection<SelectableItem<GameInfo>> _userTestBuild;

        private readonly ICommand addAccountCommand;

        [SuppressMessage("ReSharper", "UnusedMember.Local")]
        private ICommand selectPriorityCommand;

        private ICommand activateAutoUpdateCommand;

        private readonly ICommand markAsSelfServiceGameCommand;

        private readonly ICommand connectWebContentCommand;

        private readonly ICommand editCommand;

        private readonly ICommand cloudBackupCommand;

        private readonly ICommand cloudLoadCommand;

        private readonly ICommand activateCloudBackupAutoTransferCommand;

        private readonly ICommand cloudBackupSettingCommand;

        private readonly ICommand inquiryCommand;

        private readonly ICommand cancelReservedInstallationCommand;

        private readonly ICommand resetPlayStatusCommand;

        private readonly ICommand selfServiceHelpCommand;

        private readonly ICommand cloudSyncSettingCommand;

        private readonly ICommand gameDetailCommand;

        /// <summary>
        /// The current group; the selection handler compares incoming games against it.
        /// </summary>
        private GroupId groupId;

        private readonly INavigateService _navigateService;

        /// <summary>
        /// Makes the install options the install button shows.
        /// </summary>
        private readonly Func<GameInstallationOptionsViewModel> _gameInstallationOptions;

        public GameProgressViewModel(ICloudFileSyncController cloudFileSyncController, IGameCharacterManager gameCharacterManager, IGameChecker gameChecker,
            IGameContentsController gameContentsController, IGameContext gameContext, IGameInfoManager gameInfoManager, GameMaintenanceMonitor gameMaintenanceMonitor,
            IGamePlayManager gamePlayManager, IGameRequestService gameRequestService, IGameServiceStatusProvider gameServiceStatusProvider,
            IGameUserCharacterHandler gameUserCharacterHandler, IGameUserContext gameUserContext, IIdentificationService identificationService,
            LanguageChangedHandler languageChangedHandler, ILogDHandler logDHandler, ILogHandler logHandler, IMyGameService myGameService,
            IProgressContextManager progressContextManager, IReservedInstallationService reservedInstallationService, SelfUpdateContext selfUpdateContext,
            IUpdateCenterTaskHandler updateCenterTaskHandler, IUserSettingContext userSettingContext, IWebContentsController webContentsController,
            INavigateService navigateService, Func<GameInstallationOptionsViewModel> gameInstallationOptions)
        {
            _navigateService = navigateService;
            _gameInstallationOptions = gameInstallationOptions;
            _cloudFileSyncController = cloudFileSyncController;
            _gameCharacterManager = gameCharacterManager;
            _gameChecker = gameChecker;
            _gameContentsController = gameContentsController;
            _gameContext = gameContext;
            _gameInfoManager = gameInfoManager;
            _gameMaintenanceMonitor = gameMaintenanceMonitor;
            _gamePlayManager = gamePlayManager;
            _gameRequestService = gameRequestService;
            _gameServiceStatusProvider = gameServiceStatusProvider;
            _gameUserCharacterHandler = gameUserCharacterHandler;
            _gameUserContext = gameUserContext;
            _identificationService = identificationService;
            _languageChangedHandler = languageChangedHandler;
            _logDHandler = logDHandler;
            _logHandler = logHandler;
            _myGameService = myGameService;
            _progressContextManager = progressContextManager;
            _reservedInstallationService = reservedInstallationService;
            _selfUpdateContext = selfUpdateContext;
            _updateCenterTaskHandler = updateCenterTaskHandler;
            _userSettingContext = userSettingContext;
            _webContentsController = webContentsController;
            // Unlike the others, this command is synchronous: it only opens the options dialog.
            InstallCommand = CommandFactory.Create(ShowInstallationOptions);
            // The user id is null when the GameInfo setter found no main user for the build.
            UpdateCommand = CommandFactory.Create(ct => _gamePlayManager.StartUpdateAsync(_mainGameUser?.UserId, _gameInfo, UpdateRequestType.Normal));
            CheckFilesCommand = CommandFactory.Create(ct => _gamePlayManager.StartCheckFilesAsync(_mainGameUser?.UserId, _gameInfo, UpdateRequestType.Normal));
            PauseCommand = CommandFactory.Create(ct => _updateCenterTaskHandler.PauseAsync(_gameInfo));
            ResumeCommand = CommandFactory.Create(ct => _updateCenterTaskHandler.ResumeAsync(_gameInfo));
            PlayCommand = CommandFactory.Create(ct => _gamePlayManager.RunGameAsync(_mainGameUser?.UserId, _gameInfo));
            ReserveInstallationCommand = CommandFactory.Create(ct => _reservedInstallationService.ReserveAsync(_gameInfo));
            UninstallCommand = CommandFactory.Create(ct => _gamePlayManager.StartUninstallAsync(_gameInfo));
            ReinstallCommand = CommandFactory.Create(ct => _gamePlayManager.StartReinstallAsync(_gameInfo));
            // Created once and reloaded in place, so a view bound to GameBuild keeps the same
            // collection instance.
            _gameBuild = new ObservableCollectionExtended<SelectableItem<GameInfo>>();
            // Removed in DisposeManagedResource; until then the context holds this view model.
            _gameContext.CurrentSelectedGameInfoChanged += OnCurrentSelectedGameInfoChanged;
        }

        /// <summary>
        /// The game whose progress is shown: its build's status and progress, and the main user of
        /// the build, for whom it is updated, checked and played; its group's builds are the build list, with it selected.
        /// </summary>
        public GameInfo GameInfo
        {
            get => _gameInfo;
            set
            {
                this.RaiseAndSetIfChanged(ref _gameInfo, value);
                // A null value throws here; both callers in this class skip null before setting.
                UpdateStatusContext = _progressContextManager.Get(value.BuildId);
                _mainGameUser = _gameUserContext.GetMainGameUser(value.BuildId);
                _isSelectedGameBuildChanging = true;
                // When the group is unknown, the list holds only this game. Example: a group with
                // builds live and qa, with qa set, gives two items with qa selected, and
                // ShowGameBuildList becomes true.
                _gameBuild.Load((_gameInfoManager.GetGameGroupInfo(value.GroupId)?.GameInfos ?? new[] { value })
                                .Select(x => new SelectableItem<GameInfo>(x, Equals(x.BuildId, value.BuildId))));
                // Null when no listed build matches the current BuildId.
                SelectedGameBuild = _gameBuild.FirstOrDefault(x => x.IsSelected);
                _isSelectedGameBuildChanging = false;
                ShowGameBuildList = _gameBuild.Count > 1;
            }
        }

        /// <summary>
        /// The builds of the game's group, for the build list.
        /// </summary>
        public IObservableCollection<SelectableItem<GameInfo>> GameBuild => _gameBuild;

        /// <summary>
        /// The build chosen in the build list becomes the group's selected game (kept for the user's next sign-in).
        /// </summary>
        public SelectableItem<GameInfo> SelectedGameBuild
        {
            get => _selectedGameBuild;
            set
            {
                this.RaiseAndSetIfChanged(ref _selectedGameBuild, value);
                // A request is sent only for a user's choice: not during a reload, not for null,
                // and not for the build already shown.
                if (!_isSelectedGameBuildChanging && value != null && !Equals(value.Value.BuildId, _gameInfo?.BuildId))
                    _gameRequestService.Request(new GameBuildChangeRequest(value.Value.GroupId, value.Value));
            }
        }

        /// <summary>
        /// The build list shows where the group has more than one build.
        /// </summary>
        public bool ShowGameBuildList { get => _showGameBuildList; private set => this.RaiseAndSetIfChanged(ref _showGameBuildList, value); }

        /// <summary>
        /// The group whose game is shown: the game selected in it, else the group's own; while the group's games are
        /// not loaded the game stays as it is.
        /// </summary>
        public GroupId GroupId
        {
            get => groupId;
            set
            {
                // Stored without a change notification; only the game it leads to raises events.
                groupId = value;
                var selected = _gameContext.SelectedGameInfo;
                // With no selected game, Equals(null, value) is false for any non-null group, so
                // the group's own GameDataInfo is used.
                var gameInfo = Equals(selected?.GroupId, value) ? selected : _gameInfoManager.GetGameGroupInfo(value)?.GameDataInfo;
                if (gameInfo != null)
                    GameInfo = gameInfo;
            }
        }

        public IUpdateStatusContext UpdateStatusContext { get => _updateStatusContext; private set => this.RaiseAndSetIfChanged(ref _updateStatusContext, value); }

        /// <summary>
        /// Whether the multi-play panel or the build list is open beside the progress.
        /// </summary>
        public bool IsOpenMultiPlay { get => _isOpenMultiPlay; set => this.RaiseAndSetIfChanged(ref _isOpenMultiPlay, value); }

        /// <summary>
        /// Installs the game into the folder its update info names.
        /// </summary>
        public ICommand InstallCommand { get; }

        public ICommand UpdateCommand { get; }

        public ICommand CheckFilesCommand { get; }

        /// <summary>
        /// Pause and resume go through the update center's requests, so its list follows them.
        /// </summary>
        public ICommand PauseCommand { get; }

        public ICommand ResumeCommand { get; }

        /// <summary>
        /// Runs the game for the build's main user; an update it needs first is asked for.
        /// </summary>
        public ICommand PlayCommand { get; }

        public ICommand ReserveInstallationCommand { get; }

        public ICommand UninstallCommand { get; }

        /// <summary>
        /// Removes the game, then installs it again.
        /// </summary>
        public ICommand ReinstallCommand { get; }

        protected override void DisposeManagedResource()
        {
            _gameContext.CurrentSelectedGameInfoChanged -= OnCurrentSelectedGameInfoChanged;
            base.DisposeManagedResource();
        }

        /// <summary>
        /// The game selected in the group (a group's change, a build chosen) becomes the progress's game, on the UI thread.
        /// </summary>
        private void OnCurrentSelectedGameInfoChanged(object sender, GameInfo gameInfo)
        {
            // Scheduled onto the UI thread because GameInfo's setter changes a bound collection;
            // games of other groups and nulls are dropped.
            if (gameInfo != null && Equals(gameInfo.GroupId, groupId))
                RxApp.MainThreadScheduler.Schedule(() => GameInfo = gameInfo);
        }

        /// <summary>
        /// The user chooses where the game installs; confirmed, the options close and the game installs with them.
        /// </summary>
        private void ShowInstallationOptions()
        {
            // Captured so the install targets the game shown when the button was pressed, even if
            // GameInfo changes before the user confirms.
            var gameInfo = _gameInfo;
            // A new options view model is made for each click.
            var options = _gameInstallationOptions();
            options.Initialize(gameInfo, x =>
            {
                // The dialog is closed before the install is started, and the install's task is
                // not awaited.
                _navigateService.CloseAdorner();
                _ = _gamePlayManager.StartInstallAsync(gameInfo, UpdateRequestType.Normal, x);
            });
            // Shown after Initialize, so the dialog opens with its path filled and the size check
            // already under way.
            _navigateService.ShowAdorner(options);
        }
    }
}
