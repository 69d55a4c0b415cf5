/*
 * Drives the update center: a list of games with install, update, pending or working jobs, and the
 * commands over them. The context supplier holds the entries. ResetUpdateCenterItems rebuilds
 * UpdateCenterItems from the supplier, numbering the items from 1. Any change to that list, or to
 * an item's UpdateCenterItemType, recomputes the summary flags in ResetItemStates.
 * ResetUpdateCenter refills the supplier from the games that need updates and from the working
 * progress contexts. It runs when the view loads and after each request queued by AddTaskTarget.
 * While the view is activated, it also runs on every game status change or game list update.
 * Requests to the task handler are started through Execute, and work that follows them is handed
 * over with Put as an UpdateCenterTask.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reactive;
using System.Reactive.Concurrency;
using System.Reactive.Disposables;
using System.Reactive.Linq;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Input;
using Formula.Core;
using Formula.Core.Extensions;
using Formula.Data;
using Formula.Data.Game;
using Formula.Data.GameServices;
using Formula.Services.Log.Handlers;
using Formula.View.Core;
using DynamicData;
using DynamicData.Binding;
using ReactiveUI;
using ZalvoMex.Models;
using ZalvoMex.Models.GameUsers;
using ZalvoMex.Services;
using ZalvoMex.Services.Game;
using ZalvoMex.Services.GameJobs;
using ZalvoMex.Services.SelfUpdate;
using ZalvoMex.Services.UpdateCenter;
using System.ComponentModel;
using Formula.Utilities;
using ZalvoMex.ViewModels.Bases;

namespace ZalvoMex.ViewModels
{
    public partial class UpdateCenterViewModel : CALVENIXViewModelBase
    {
        /// <summary>
        /// A tooltip keeps this margin on each side of its trigger grid.
        /// </summary>
        private const double TOOLTIP_HORIZONTAL_MARGIN = 10;

        private readonly IGameChecker _gameChecker;

        private readonly IMyGameService _myGameService;

        private readonly ILogHandler _logHandler;

        private readonly IUpdateCenterContextSupplier _updateCenterContextSupplier;

        private readonly IUpdateCenterTaskHandler _updateCenterTaskHandler;

        private readonly SelfUpdateContext _selfUpdateContext;

        private readonly IProgressContextManager _progressContextManager;

        public UpdateCenterViewModel(
            IGameChecker gameChecker,
            IMyGameService myGameService, 
            ILogHandler logHandler,
            IUpdateCenterContextSupplier updateCenterContextSupplier,
            IUpdateCenterTaskHandler updateCenterTaskHandler,
            SelfUpdateContext selfUpdateContext,
            IProgressContextManager progressContextManager)
        {
            _gameChecker = gameChecker;
            _myGameService = myGameService;
            _logHandler = logHandler;
            _updateCenterContextSupplier = updateCenterContextSupplier;
            _updateCenterTaskHandler = updateCenterTaskHandler;
            _selfUpdateContext = selfUpdateContext;
            _progressContextManager = progressContextManager;
            // Created here so that the change-set subscription further down can attach before any
            // entry loads.
            _updateCenterItems = new ObservableCollectionExtended<UpdateCenterItem>();
            // Starts true; only UpdateCenterLoadedCommand sets it false, after the first reset.
            _isLoading = true;

            // Every entry of the update center is cancelled, the waiting jobs first (the task
            // handler's cancel all).
            CancelAllCommand = CommandFactory.Create(
                () => 
                    {
                        // Execute runs the handler's cancel-all as a delegate command. The
                        // returned observable is subscribed and its result is not used.
                        Execute(
                            DelegateCommand.Create(
                                disposeList: null,
                                executeAction: () => _updateCenterTaskHandler.CancelAllAsync()),
                            new CallerInfo(nameof(UpdateCenterViewModel))).Subscribe();
                    });

            // Hands the clearing to the task handler with Put instead of running it inline. It
            // deletes every entry whose request is Cancel.
            ClearCommand = CommandFactory.Create(
                () => _updateCenterTaskHandler.Put(new UpdateCenterTask(UpdateCanceling, _logHandler)));

            // Alongside the action, an observable is passed that emits on three triggers: each
            // distinct property name of this view model, each game status change and each game
            // list update. Each stream starts with one empty value, so the observable emits at
            // once. Changes to IsEnabledStartCommand itself are dropped, and emissions are
            // observed on the UI thread.
            StartCommand = CommandFactory.Create(
                () =>
                    {
                        // Set false before the entries start. ResetItemStates sets it again
                        // whenever the list or an item's type changes.
                        IsEnabledStartCommand = false;

                        // The entries that are not started, updatable or not installed, start.
                        _updateCenterItems.Where((g) => g.IsUpdatable || g.IsInstallable).ToList()
                            .ForEach(ProceedUpdateCenterItemAction);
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
                    .Where(propertyName => propertyName != nameof(IsEnabledStartCommand))
                    .ObserveOn(ReactiveUI.RxApp.MainThreadScheduler),
                new CallerInfo(nameof(UpdateCenterViewModel)));

            // A parameter that is not an UpdateCenterItem becomes null, and OnClearingItemAction
            // ignores it.
            ClearingItemCommand = CommandFactory.Create(param => OnClearingItemAction(param as UpdateCenterItem));

            // Pausing all goes straight to the game checker, not through the task handler.
            PauseAllCommand = CommandFactory.Create(() => _gameChecker.StopAllDownload());

            // Resume all resumes the center's entries through the update center's requests, in its order; only a paused
            // one's job resumes.
            _resumeAllCommand = CommandFactory.Create(
                () => _updateCenterContextSupplier.UpdateContextList.ToList().ForEach(x => _updateCenterTaskHandler.ResumeAsync(x.GameInfo)));

            // The argument is read as WPF's type only when the command runs.
            ToolTipOpenedCommand = CommandFactory.Create(
                param =>
                    {
                        // Anything other than ToolTipEventArgs, or a source that is not a
                        // DependencyObject, ends the handler here.
                        var args = param as System.Windows.Controls.ToolTipEventArgs;
                        if (args == null || !(args.OriginalSource is DependencyObject d))
                        {
                            return;
                        }

                        // If the source is not a ToolTip, toolTip and the anchor are null,
                        // FindParent returns null, and the handler returns before toolTip is used.
                        var toolTip = d as System.Windows.Controls.ToolTip;
                        var anchorElement = toolTip?.PlacementTarget as System.Windows.Controls.Control;
                        var triggerElementGrid = FindParent<System.Windows.Controls.Grid>(anchorElement);
                        if (triggerElementGrid == null)
                        {
                            return;
                        }

                        // A grid 300 wide allows a tooltip 280 wide, after 10 on each side.
                        var tooltipMaxWidth = triggerElementGrid.ActualWidth - 2 * TOOLTIP_HORIZONTAL_MARGIN;

                        var tooltipContentElement = toolTip.Content as FrameworkElement;
                        if (tooltipContentElement == null)
                        {
                            return;
                        }

                        // Only content already at least as wide as the limit is capped. For
                        // example, content 290 wide under a 280 limit gets MaxWidth 280, while
                        // content 200 wide is left alone.
                        if (tooltipContentElement.ActualWidth >= tooltipMaxWidth)
                        {
                            tooltipContentElement.MaxWidth = tooltipMaxWidth;
                        }
                    });

            // Once the view is loaded, the center takes its games in.
            UpdateCenterLoadedCommand = CommandFactory.Create(
                () => { ResetUpdateCenter(); IsLoading = false; });

            // Acts on the first Working entry only. With none, FirstOrDefault gives null and
            // OnUpdateCenterItemAction does nothing.
            AllClickCommand = CommandFactory.Create(
                () => OnUpdateCenterItemAction(_updateCenterItems.FirstOrDefault(x => x.UpdateCenterItemType == UpdateCenterItemType.Working)));

            UpdateCenterItemCommand = CommandFactory.Create(param => OnUpdateCenterItemAction(param as UpdateCenterItem));

            // While the view is shown, the list follows the center's entries, and a game that ends or a
            // changed game list takes the center's games in again.
            _updateCenterItems.ToObservableChangeSet<IObservableCollection<UpdateCenterItem>, UpdateCenterItem>().AutoRefresh(x => x.UpdateCenterItemType)
                              .ObserveOn(ReactiveUI.RxApp.MainThreadScheduler)
                              .Subscribe(_ => ResetItemStates());
            // Unlike the change-set subscription above, which lasts as long as the view model,
            // these two subscriptions exist only while the view is activated and are disposed on
            // deactivation.
            this.WhenActivated(disposables =>
            {
                // The default first value rebuilds the list once on activation, before any
                // supplier event arrives. Each later rebuild runs on the UI thread.
                Observable.FromEventPattern<EventArgs>(h => _updateCenterContextSupplier.UpdateContextCollectionChanged += h,
                                                       h => _updateCenterContextSupplier.UpdateContextCollectionChanged -= h)
                          .StartWith(default(EventPattern<EventArgs>))
                          .ObserveOn(ReactiveUI.RxApp.MainThreadScheduler)
                          .Subscribe(_ => ResetUpdateCenterItems())
                          .DisposeWith(disposables);
                // There is no ObserveOn here, so ResetUpdateCenter runs on the thread that raised
                // the event. It touches only the supplier and the progress manager, not the item
                // list.
                Observable.FromEventPattern<EventArgs>(_gameChecker, nameof(IGameChecker.GameStatusChanged))
                          .Merge(Observable.FromEventPattern<EventArgs>(_myGameService, nameof(IMyGameService.OnUpdated)))
                          .Subscribe(_ => ResetUpdateCenter())
                          .DisposeWith(disposables);
            });
        }

        #region NotifyProperty

        private bool _hasInstallGames;
        

        private bool _hasPendingItems;

        public bool HasPendingItems { get => _hasPendingItems; private set => this.RaiseAndSetIfChanged(ref _hasPendingItems, value); }

        private bool _hasUpdatableItems;

        public bool HasUpdatableItems { get => _hasUpdatableItems; private set => this.RaiseAndSetIfChanged(ref _hasUpdatableItems, value); }

        private bool _hasUpdateCenterItems;

        public bool HasUpdateCenterItems { get => _hasUpdateCenterItems; private set => this.RaiseAndSetIfChanged(ref _hasUpdateCenterItems, value); }

        private bool _isOpen;

        

        private bool _isCommandEnabled;

        

        private bool _isCommandProcessing;

        
        private bool _isEmpty;

        public bool IsEmpty { get => _isEmpty; private set => this.RaiseAndSetIfChanged(ref _isEmpty, value); }

        

        private bool _isEnabledStartCommand;

        /// <summary>
        /// The start is enabled while an entry waits to be started and the launcher's major update
        /// does not run.
        /// </summary>
        public bool IsEnabledStartCommand { get => _isEnabledStartCommand; private set => this.RaiseAndSetIfChanged(ref _isEnabledStartCommand, value); }

        private bool _isGameInstalling;

        

        private bool _isLoading;

        public bool IsLoading { get => _isLoading; private set => this.RaiseAndSetIfChanged(ref _isLoading, value); }
        private bool _isMajorSelfUpdating;

        public bool IsMajorSelfUpdating { get => _isMajorSelfUpdating; private set => this.RaiseAndSetIfChanged(ref _isMajorSelfUpdating, value); }

        private IUpdateCenterContext _updateCenterContext;

        

        private IObservableCollection<UpdateCenterItem> _updateCenterItems;

        /// <summary>
        /// The center's entries in its order: working, pending and updatable.
        /// </summary>
        public IObservableCollection<UpdateCenterItem> UpdateCenterItems => _updateCenterItems;

        /// <summary>
        /// Recomputed from the current items on every read.
        /// </summary>
        private IEnumerable<UpdateCenterItem> PendingItems => _updateCenterItems.Where(item => item.UpdateCenterItemType == UpdateCenterItemType.Pending);

        private bool _showCancelButton;

        private IProgressContext _progressContext;

        private GameServiceStatus _progressServiceStatus;

        private SpeedUnit _gameDownloadSpeedUnit;

        private int _resetScheduled;

        #endregion

        #region Event Processing

        private void ResetPendingItems()
        {
            // Number is the 1-based position set by ResetUpdateCenterItems. Min and Max throw on
            // an empty sequence, so this method runs only when HasPendingItems is true.
            int[] allServiceStatus = PendingItems.Select(item => item.Number).ToArray();
            var minValue = allServiceStatus.Min();
            var maxValue = allServiceStatus.Max();

            // The first pending item in the center's order has waited longest; the last is cleared
            // before the first is set, so a single pending item ends up marked as the longest wait.
            foreach (var item in PendingItems.Where(item => item.Number == maxValue))
            {
                item.LongestWaitTime = false;
            }

            // Pending numbers 2, 4, 5 clear number 5 and then set number 2; number 4 keeps its
            // flag.
            foreach (var item in PendingItems.Where(item => item.Number == minValue))
            {
                item.LongestWaitTime = true;
            }
        }

        private void ProceedUpdateCenterItemAction(UpdateCenterItem item)
        {
            // Cases are tested from top to bottom and only the first match runs; an entry matching
            // none is left alone. An installable entry uses ForceInstallAsync and otherwise
            // StartUpdateAsync with a Normal request. That task goes through AddTaskTarget, so the
            // center refreshes after it completes.
            switch (item)
            {
                // Install or update goes first (the entry then waits in the center's queue); a
                // waiting entry starts now; pause is tried before resume when an item allows both.
                case UpdateCenterItem updateCenterItem when updateCenterItem.IsInstallable
                                                            || updateCenterItem.IsUpdatable:
                    Execute(
                        DelegateCommand.Create(
                            disposeList: null,
                            executeAction: () => AddTaskTarget(updateCenterItem.IsInstallable
                                ? _updateCenterTaskHandler.ForceInstallAsync(updateCenterItem.GameInfo)
                                : _updateCenterTaskHandler.StartUpdateAsync(UpdateRequestType.Normal, updateCenterItem.GameInfo))),
                        new CallerInfo(nameof(UpdateCenterViewModel))).Subscribe();
                    break;
                // Reached only by an entry that is neither installable nor updatable.
                case UpdateCenterItem pendingUpdateCenterItem when pendingUpdateCenterItem.UpdateCenterItemType == UpdateCenterItemType.Pending:
                    Execute(
                        DelegateCommand.Create(
                            disposeList: null,
                            executeAction: () => _updateCenterTaskHandler.ForceStartAsync(pendingUpdateCenterItem.GameInfo)),
                        new CallerInfo(nameof(UpdateCenterViewModel))).Subscribe();
                    break;
                // Reached only by an entry that is not installable, not updatable and not Pending.
                case UpdateCenterItem cancelableUpdateCenterItem when cancelableUpdateCenterItem.IsPausable:
                    Execute(
                        DelegateCommand.Create(
                            disposeList: null,
                            executeAction: () => _updateCenterTaskHandler.PauseAsync(cancelableUpdateCenterItem.GameInfo)),
                        new CallerInfo(nameof(UpdateCenterViewModel))).Subscribe();
                    break;
                // Reached only when the entry cannot be paused.
                case UpdateCenterItem cancelableUpdateCenterItem when cancelableUpdateCenterItem.IsResumable:
                    Execute(
                        DelegateCommand.Create(
                            disposeList: null,
                            executeAction: () => _updateCenterTaskHandler.ResumeAsync(cancelableUpdateCenterItem.GameInfo)),
                        new CallerInfo(nameof(UpdateCenterViewModel))).Subscribe();
                    break;
            }
        }

        private void OnUpdateCenterItemAction(UpdateCenterItem item)
        {
            // A null item, such as AllClickCommand finding no Working entry, is ignored.
            if (item != null)
            {
                ProceedUpdateCenterItemAction(item);
            }
        }

        /// <summary>
        /// The entry's job is cancelled and the entry leaves the center.
        /// </summary>
        private void OnClearingItemAction(UpdateCenterItem item)
        {
            if (item == null)
            {
                return;
            }

            // The cancel is started and its task discarded. Removal from the supplier, by the
            // entry's build id, is handed over separately through Put.
            _ = _updateCenterTaskHandler.CancelAsync(item.GameInfo);
            _updateCenterTaskHandler.Put(new UpdateCenterTask(() => Delete(item.Context), _logHandler));
        }

        #endregion

        #region Methods

        /// <summary>
        /// The installed games that need an update join the center, then the games with a job,
        /// waiting or at work, with the job's status.
        /// </summary>
        private void ResetUpdateCenter()
        {
            // The supplier's notifications stay suspended through the rebuild and every addition,
            // until the using block disposes.
            using (_updateCenterContextSupplier.SuspendNotifications())
            {
                _updateCenterContextSupplier.ResetUpdateRequiredContextList();
                // A progress context is added only when its status is a working one that differs
                // from the status the supplier holds for the same build id. A game already listed
                // with the same status is skipped. A game missing from the supplier compares null
                // with its status, so it is added.
                foreach (var context in _progressContextManager.GetAll().Where(x => UpdateCenterItem.IsWorking(x.GameServiceStatus)
                             && _updateCenterContextSupplier.GetUpdateContext(x.GameInfo.BuildId)?.ServiceStatus != x.GameServiceStatus))
                {
                    // Each added entry gets a Normal request type, whatever request started its
                    // job.
                    _updateCenterContextSupplier.AddUpdateContext(new GameJobState(null, context.GameInfo, context.UpdateMode, UpdateRequestType.Normal, context.GameServiceStatus));
                }
            }
        }

        /// <summary>
        /// Once the request is made, the game joins the center with its job.
        /// </summary>
        private void AddTaskTarget(Task request)
        {
            _updateCenterTaskHandler.Put(new UpdateCenterTask(async () =>
            {
                // The request is awaited inside the handed-over task, so a failed request skips
                // the reset. ConfigureAwait(false) lets the reset run off the UI thread.
                await request.ConfigureAwait(false);
                ResetUpdateCenter();
            }, _logHandler));
        }

        /// <summary>
        /// The entries whose update was cancelled leave the center.
        /// </summary>
        private Task UpdateCanceling()
        {
            // Only entries whose request is Cancel are taken. ToArray collects them before the
            // deletion changes the supplier's list.
            return Delete(_updateCenterContextSupplier.UpdateContextList.Where(x => x.UpdateCenterRequest == UpdateCenterRequest.Cancel).ToArray());
        }

        private Task Delete(params IUpdateCenterContext[] contexts)
        {
            // Deletes by build id. The work finishes before returning, so the task returned is
            // already complete.
            _updateCenterContextSupplier.DeleteUpdateContext(contexts.Select(x => x.GameInfo.BuildId).ToArray());
            return Task.CompletedTask;
        }

        private void ResetUpdateCenterItems()
        {
            // Load replaces the whole collection. Each item's Number is its 1-based position, so
            // the third context gets 3, which ResetPendingItems reads as the waiting order.
            _updateCenterItems.Load(_updateCenterContextSupplier.UpdateContextList.Select((context, index) => new UpdateCenterItem(context, index + 1)));
        }

        private void ResetItemStates()
        {
            // The order matters because later flags read earlier ones; IsEnabledStartCommand uses
            // HasUpdatableItems and IsMajorSelfUpdating.
            HasUpdateCenterItems = _updateCenterItems.Count > 0;
            IsEmpty = !HasUpdateCenterItems;
            HasPendingItems = PendingItems.Any();
            HasUpdatableItems = _updateCenterItems.Any(x => x.IsUpdatable || x.IsInstallable);
            // Any major self-update status other than None counts as running, which disables the
            // start.
            IsMajorSelfUpdating = _selfUpdateContext.PurpleMajorUpdateContext.SelfUpdateStatus != SelfUpdateStatus.None;
            IsEnabledStartCommand = HasUpdatableItems && !IsMajorSelfUpdating;
            // This guard keeps ResetPendingItems from calling Min and Max on an empty set.
            if (HasPendingItems)
            {
                ResetPendingItems();
            }
        }

        private static T FindParent<T>(DependencyObject child) where T : DependencyObject
        {
            // Walks up the visual tree one parent at a time. It returns the nearest ancestor of
            // type T, or null for a null child or at the root. The child itself is never returned,
            // even when it is a T.
            var parent = child == null ? null : System.Windows.Media.VisualTreeHelper.GetParent(child);
            return parent == null || parent is T ? parent as T : FindParent<T>(parent);
        }

        #endregion

        #region Commands

        public ICommand CancelAllCommand { get; }

        public ICommand ClearCommand { get; }

        public ICommand StartCommand { get; }

        public ICommand ClearingItemCommand { get; }

        public ICommand PauseAllCommand { get; }

        private readonly ICommand _resumeAllCommand;

        public ICommand ResumeAllCommand => _resumeAllCommand;

        public ICommand ToolTipOpenedCommand { get; }

        /// <summary>
        /// An entry's own action: install or update, start now, pause or resume.
        /// </summary>
        public ICommand UpdateCenterItemCommand { get; }

        public ICommand UpdateCenterLoadedCommand { get; }
        
        #endregion

        public ICommand AllClickCommand { get; }
    }
}
