using System;
using System.Linq;
using System.Reactive;
using System.Reactive.Concurrency;
using System.Reactive.Disposables;
using System.Reactive.Linq;
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Input;
using Formula.Core;
using Formula.Core.Extensions;
using Formula.Data;
using Formula.Data.Agent;
using Formula.Data.Game;
using Formula.Data.GameServices;
using Formula.Services.Log.Handlers;
using Formula.View.Core;
using DynamicData.Binding;
using ZalvoMex.Models;
using ZalvoMex.Models.GameUsers;
using ZalvoMex.Services;
using ZalvoMex.Services.Game;
using ZalvoMex.Services.UpdateCenter;
using System.ComponentModel;
using Formula.Domain.Game;
using Formula.Utilities;
using ZalvoMex.ViewModels.Bases;

namespace ZalvoMex.ViewModels
{
    public partial class UpdateCenterViewModel : CALVENIXViewModelBase
    {
        private readonly IGameChecker _gameChecker;

        private readonly IMyGameService _myGameService;

        private readonly ILogHandler _logHandler;

        private readonly IUpdateCenterContextSupplier _updateCenterContextSupplier;

        private readonly IUpdateCenterTaskHandler _updateCenterTaskHandler;

        private readonly SelfUpdateContext _selfUpdateContext;

        public UpdateCenterViewModel(
            IGameChecker gameChecker,
            IMyGameService myGameService, 
            ILogHandler logHandler,
            IUpdateCenterContextSupplier updateCenterContextSupplier,
            IUpdateCenterTaskHandler updateCenterTaskHandler,
            SelfUpdateContext selfUpdateContext)
        {
            _gameChecker = gameChecker;
            _myGameService = myGameService;
            _logHandler = logHandler;
            _updateCenterContextSupplier = updateCenterContextSupplier;
            _updateCenterTaskHandler = updateCenterTaskHandler;
            _selfUpdateContext = selfUpdateContext;

            // Vietnamese culture stops every playing game that is ready; other cultures stop only
            // games that are update-available, downloading or not installed.
            CancelAllCommand = CommandFactory.Create(
                () => 
                    {
                        switch (_cultureContext.PlayingCulture.Value)
                        {
                            case PlayingCulture.Vi:
                                Execute(
                                    DelegateCommand.Create(
                                        disposeList: null,
                                        executeAction: () => _gameChecker.GetPlayingGames((g) => g.IsReady).Iter((g) => _appMessageBus.StopDownload(g))),
                                    new CallerInfo(nameof(UpdateCenterViewModel))).Subscribe();
                                break;
                            default:
                                Execute(
                                    DelegateCommand.Create(
                                        disposeList: null,
                                        executeAction: () => _gameChecker.GetPlayingGames((g) => g.GameStatus == GameStatus.UpdateAvailable || g.GameStatus == GameStatus.Downloading || g.GameStatus == GameStatus.NotInstalled).Iter((g) => _appMessageBus.StopDownload(g))),
                                    new CallerInfo(nameof(UpdateCenterViewModel))).Subscribe();
                                break;
                        }
                        // Progress bars are cleared right after the stop requests are queued,
                        // without waiting for them to complete.
                        ClearAllProgress();
                    });

            ClearCommand = CommandFactory.Create(
                () => _updateCenterTaskHandler.Put(new UpdateCenterTask(_updateCenterContext.UpdateCanceling, _logHandler)));

            StartCommand = CommandFactory.Create(
                () =>
                    {
                        // Start disables itself first; the can-execute stream below ignores
                        // changes to IsEnabledStartCommand so this does not re-trigger it.
                        IsEnabledStartCommand = false;

                        switch (_cultureContext.PlayingCulture.Value)
                        {
                            // Vietnamese culture also resumes paused downloads; other cultures
                            // start only update-available and not-installed games.
                            case PlayingCulture.Vi:
                                _gameChecker.GetPlayingGames((g) => g.GameStatus == GameStatus.UpdateAvailable || g.GameStatus == GameStatus.NotInstalled || g.GameStatus == GameStatus.PauseDownloading)
                                    .Iter(
                                        g =>
                                            {
                                                var gameName = g.GameInfoWithEula.GameInfo.GameTitle.BestMatchCultureString();
                                                Execute(
                                                    DelegateCommand.Create(
                                                        disposeList: null,
                                                        executeAction: () => gameName.InvokeMainThread(title => _appMessageBus.StartDownload(g))),
                                                    new CallerInfo(nameof(UpdateCenterViewModel))).Subscribe();
                                            });
                                break;
                            default:
                                _gameChecker.GetPlayingGames((g) => g.GameStatus == GameStatus.UpdateAvailable || g.GameStatus == GameStatus.NotInstalled)
                                    .Iter(
                                        g =>
                                            {
                                                var gameName = g.GameInfoWithEula.GameInfo.GameTitle.BestMatchCultureString();
                                                Execute(
                                                    DelegateCommand.Create(
                                                        disposeList: null,
                                                        executeAction: () => gameName.InvokeMainThread(title => _appMessageBus.StartDownload(g))),
                                                    new CallerInfo(nameof(UpdateCenterViewModel))).Subscribe();
                                            });
                                break;
                        }
                    },
                Observable.FromEventPattern(this, nameof(PropertyChanged)).Select(x => x.EventArgs as PropertyChangedEventArgs)
                    .Where(x => x != null)
                    .Select(x => x.PropertyName)
                    .StartWith(string.Empty)
                    .DistinctUntilChanged()
                    .CombineLatest(
                        Observable.FromEventPattern<EventArgs>(_gameChecker, nameof(IGameChecker.GameStatusChanged)).StartWith(default(EventPattern<EventArgs>)),
                        Observable.FromEventPattern<EventArgs>(_myGameService, nameof(IMyGameService.OnUpdated)).StartWith(default(EventPattern<EventArgs>)),
                        (o, _, __) => o)
                    .Where(propertyName => propertyName != nameof(IsEnabledStartCommand)),
                new CallerInfo(nameof(UpdateCenterViewModel)));

            ClearingItemCommand = CommandFactory.Create(param => OnClearingItemAction(param as ClearingUpdateCenterItem));

            PauseAllCommand = CommandFactory.Create(() => _gameChecker.StopAllDownload());

            ToolTipOpenedCommand = CommandFactory.Create<System.Windows.Controls.ToolTipEventArgs>(
                args =>
                    {
                        // Tooltip events from sources that are not dependency objects are ignored.
                        if (args == null || !(args.OriginalSource is DependencyObject d))
                        {
                            return;
                        }

                        var toolTip = d as System.Windows.Controls.ToolTip;
                        var anchorElement = toolTip.GetPropertyValue<System.Windows.Controls.Control>(nameof(toolTip.PlacementTarget));
                        var triggerElementGrid = FindParent<System.Windows.Controls.Grid>(anchorElement);
                        // The tooltip is capped to the trigger grid's width minus a margin on each
                        // side; e.g. a 400 wide grid with margin 10 gives at most 380.
                        var tooltipMaxWidth = triggerElementGrid.ActualWidth - 2 * TOOLTIP_HORIZONTAL_MARGIN;

                        var tooltipContentElement = toolTip.Content as FrameworkElement;
                        if (tooltipContentElement == null)
                        {
                            return;
                        }

                        // MaxWidth is set only when the content is already at least as wide as the
                        // limit, so narrower tooltips keep their natural size.
                        if (tooltipContentElement.ActualWidth >= tooltipMaxWidth)
                        {
                            tooltipContentElement.MaxWidth = tooltipMaxWidth;
                        }
                    },
                () => IgnoreTooltip == false);

            UpdateCenterLoadedCommand = CommandFactory.Create(
                () => updateCenterLoaded.InvokeMainThread(() => IsLoading = false));

            AllClickCommand = CommandFactory.Create(
                () => OnUpdateCenterItemAction(_updateCenterItemProcessingGameOn.Value));
        }

        #region NotifyProperty

        private bool _hasInstallGames;
        

        private bool _hasPendingItems;
        

        private bool _hasUpdatableItems;
        

        private bool _hasUpdateCenterItems;
        

        private bool _isOpen;

        

        private bool _isCommandEnabled;

        

        private bool _isCommandProcessing;

        
        private bool _isEmpty;
        

        

        private bool _isEnabledStartCommand;

        

        private bool _isGameInstalling;

        

        private bool _isLoading;

        
        private bool _isMajorSelfUpdating;
        

        private IUpdateCenterContext _updateCenterContext;

        

        private IObservableCollection<UpdateCenterItem> _updateCenterItems;

        private bool _showCancelButton;

        private IProgressContext _progressContext;

        private GameServiceStatus _progressServiceStatus;

        private SpeedUnit _gameDownloadSpeedUnit;

        private int _resetScheduled;

        #endregion

        #region Event Processing

        private void OnGameDownloadProgressSerivceChanged(object sender, EventArgs e)
        {
            var progressBar = sender as ProgressBar;

            switch (progressBar.GameServiceCategory)
            {
                case GameServiceCategory.Agent:
                    PurpleBoxProgressSize = new ProgressSize(progressBar);
                    PurpleBoxProgressValue = new ProgressValue(progressBar);
                    break;
                default:
                    GameFileProgressSize = new ProgressSize(progressBar);
                    GameFileProgressValue = new ProgressValue(progressBar);
                    break;
            }

            // Status and category flags are combined into one value so the view can tell agent
            // progress from game-file progress.
            ProgressServiceStatus = (GameServiceStatus)((int)progressBar.GameServiceStatus | (int)progressBar.GameServiceCategory);

            // Any status other than None counts as active progress.
            HasProgress = progressBar.GameServiceStatus != GameServiceStatus.None;
        }

        /// <summary>
        /// Min and Max throw on an empty list, so this needs at least one pending item.
        /// </summary>
        private void ResetPendingItems()
        {
            ServiceStatusPriority[] allServiceStatus = PendingItems.Select(item => item.ServiceStatusPriority).ToArray();
            var minValue = allServiceStatus.Min();
            var maxValue = allServiceStatus.Max();

            // Highest priority is cleared before the lowest is set, so with a single priority
            // level every item ends up marked as the longest wait.
            foreach (var item in PendingItems.Where(item => item.ServiceStatusPriority == maxValue))
            {
                item.LongestWaitTime = false;
            }

            foreach (var item in PendingItems.Where(item => item.ServiceStatusPriority == minValue))
            {
                item.LongestWaitTime = true;
            }
        }

        private void ProceedUpdateCenterItemAction(UpdateCenterItem item)
        {
            var cultureGameTitle = item.GameInfo.GameTitle.BestMatchCultureString();
            
            switch (item)
            {
                // Install or update goes first; pause is tried before resume when an item allows
                // both.
                case UpdateCenterItem updateCenterItem when updateCenterItem.IsInstallable
                                                            || updateCenterItem.IsUpdatable:
                    Execute(
                        DelegateCommand.Create(
                            disposeList: null,
                            executeAction: () => cultureGameTitle.InvokeMainThread(
                                title => updateCenterItem.Progress(updateCenterItem.AddTaskTarget, title))),
                        new CallerInfo(nameof(UpdateCenterViewModel))).Subscribe();
                    break;
                case CancelableUpdateCenterItem cancelableUpdateCenterItem when cancelableUpdateCenterItem.IsPausable:
                    Execute(
                        DelegateCommand.Create(
                            disposeList: null,
                            executeAction: () => cultureGameTitle.InvokeMainThread(
                                title => cancelableUpdateCenterItem.Pause(title))),
                        new CallerInfo(nameof(UpdateCenterViewModel))).Subscribe();
                    break;
                case CancelableUpdateCenterItem cancelableUpdateCenterItem when cancelableUpdateCenterItem.IsResumable:
                    Execute(
                        DelegateCommand.Create(
                            disposeList: null,
                            executeAction: () => cultureGameTitle.InvokeMainThread(
                                title => cancelableUpdateCenterItem.Resume(title))),
                        new CallerInfo(nameof(UpdateCenterViewModel))).Subscribe();
                    break;
            }
        }

        #endregion

        #region Methods

        /// <summary>
        /// Resets both the game-file bars and the agent bars to their default values.
        /// </summary>
        private void ClearAllProgress()
        {
            GameFileProgressValue = default;
            GameFileProgressSize = default;

            PurpleBoxProgressValue = default;
            PurpleBoxProgressSize = default;
        }

        #endregion

        #region Commands

        public ICommand CancelAllCommand { get; }

        public ICommand ClearCommand { get; }

        public ICommand StartCommand { get; }

        public ICommand ClearingItemCommand { get; }

        public ICommand PauseAllCommand { get; }

        private readonly ICommand _resumeAllCommand;

        public ICommand ToolTipOpenedCommand { get; }

        public ICommand UpdateCenterLoadedCommand { get; }
        
        #endregion

        public ICommand AllClickCommand { get; }
    }
}
