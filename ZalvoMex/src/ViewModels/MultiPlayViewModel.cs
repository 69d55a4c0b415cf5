/*
 * Lists the game users of one build for multi-play and runs the game for the users checked in that
 * list. Setting GameInfo swaps the subscription to that build's user change sets. Those change
 * sets rebuild MultiPlayUsers on the main thread scheduler and recompute the flags that decide
 * which buttons show, and each one also asks the account sync service to update game user info.
 * PlayCheckedAsync works from the same list, and disposal stops the subscription and blocks any
 * further update.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Reactive.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using Formula.Data.Game;
using Formula.Services.Log.Handlers;
using Formula.View.Core;
using ZalvoMex.Managers;
using ZalvoMex.Models.GameUsers;
using ZalvoMex.PolicyValidator;
using ZalvoMex.Services;
using ZalvoMex.Services.Game;
using ZalvoMex.Services.PurpleOn;
using DynamicData;
using ReactiveUI;

namespace ZalvoMex.ViewModels
{
    /// <summary>
    /// 멀티 플레이 화면 뷰모델입니다.
    /// </summary>
    public class MultiPlayViewModel : CALVENIXViewModelBase
    {
        private readonly IGameCharacterManager _gameCharacterManager;
        private readonly IGameInfoManager _gameInfoManager;
        private readonly IGamePlayManager _gamePlayManager;
        private readonly IGameUserCharacterHandler _gameUserCharacterHandler;
        private readonly IGameUserContext _gameUserContext;
        private readonly IGameUserProvider _gameUserProvider;
        private readonly IIdentificationService _identificationService;
        private readonly ILogHandler _logHandler;
        private readonly INavigateService _navigateService;
        private readonly IProgressContextManager _progressContextManager;
        private readonly IPurpleOnAccountSyncService _purpleOnAccountSyncService;
        private readonly ISubUserInfoService _subUserInfoService;

        /// <summary>
        /// Set on dispose so late events do not update a view that is gone.
        /// </summary>
        private bool _disposed;

        private GameInfo _gameInfo;

        /// <summary>
        /// The game user flag and the multi account flag together decide which buttons show.
        /// </summary>
        private bool _hasGameUser;

        private bool _hasMultiAccount;

        /// <summary>
        /// Tooltip text for managing multiplayer accounts.
        /// </summary>
        private string _multiplayManagementTooltipText;

        private ObservableCollection<GameUser> _multiPlayUsers;

        private IProgressContext _progressContext;

        private bool _showButton;

        private IUpdateStatusContext _updateStatusContext;

        private ICommand viewGameButtonClickedCommand;

        private ICommand multiAccountButtonClickedCommand;

        private ICommand changeTitleClickedCommand;

        private ICommand checkedPlayCommand;

        /// <summary>
        /// Only one build's users are followed at a time; the GameInfo setter replaces this and
        /// dispose ends it.
        /// </summary>
        private IDisposable _gameUsersSubscription;

        public MultiPlayViewModel(IGameCharacterManager gameCharacterManager, IGameInfoManager gameInfoManager, IGamePlayManager gamePlayManager,
            IGameUserCharacterHandler gameUserCharacterHandler, IGameUserContext gameUserContext, IGameUserProvider gameUserProvider, IIdentificationService identificationService,
            ILogHandler logHandler, INavigateService navigateService, IProgressContextManager progressContextManager, IPurpleOnAccountSyncService purpleOnAccountSyncService,
            ISubUserInfoService subUserInfoService)
        {
            _gameCharacterManager = gameCharacterManager;
            _gameInfoManager = gameInfoManager;
            _gamePlayManager = gamePlayManager;
            _gameUserCharacterHandler = gameUserCharacterHandler;
            _gameUserContext = gameUserContext;
            _gameUserProvider = gameUserProvider;
            _identificationService = identificationService;
            _logHandler = logHandler;
            _navigateService = navigateService;
            _progressContextManager = progressContextManager;
            _purpleOnAccountSyncService = purpleOnAccountSyncService;
            _subUserInfoService = subUserInfoService;
            // Created once and only changed in place afterwards, so a view bound to MultiPlayUsers
            // keeps the same collection across games.
            _multiPlayUsers = new ObservableCollection<GameUser>();
        }

        /// <summary>
        /// The game whose users are shown; setting it follows that build's users and status. As they change, the
        /// accounts of the game users go to the platform and the overlay agent.
        /// </summary>
        public GameInfo GameInfo
        {
            get => _gameInfo;
            set
            {
                this.RaiseAndSetIfChanged(ref _gameInfo, value);
                // The old build's subscription ends before the list is cleared, so its change sets
                // can't mix into the new build's users. These steps run even when the same game is
                // set again, which clears the list and resubscribes.
                _gameUsersSubscription?.Dispose();
                _multiPlayUsers.Clear();
                // The game must not be null, since BuildId is read from it.
                UpdateStatusContext = _progressContextManager.Get(value.BuildId);
                // Each change set is handled on the main thread scheduler, so MultiPlayUsers and
                // the flags change there.
                _gameUsersSubscription = _gameUserContext.GetGameUsersChangeSetObservable(value).ObserveOn(ReactiveUI.RxApp.MainThreadScheduler).Subscribe(changes =>
                {
                    if (_disposed)
                    {
                        return;
                    }

                    // Clone applies the change set's adds, removes and moves to the list, which
                    // was cleared when the game was set.
                    _multiPlayUsers.Clone(changes);
                    HasGameUser = _multiPlayUsers.Any();
                    HasMultiAccount = _multiPlayUsers.Count > 1;
                    // With one user, HasGameUser is true and HasMultiAccount false, so no button
                    // shows. With two or more, all three are true, so ShowButton follows
                    // HasMultiAccount.
                    ShowButton = HasGameUser && HasMultiAccount;
                    _purpleOnAccountSyncService.UpdateGameUserInfo();
                });
            }
        }

        public ObservableCollection<GameUser> MultiPlayUsers => _multiPlayUsers;

        public IUpdateStatusContext UpdateStatusContext { get => _updateStatusContext; private set => this.RaiseAndSetIfChanged(ref _updateStatusContext, value); }

        public bool HasGameUser { get => _hasGameUser; private set => this.RaiseAndSetIfChanged(ref _hasGameUser, value); }

        public bool HasMultiAccount { get => _hasMultiAccount; private set => this.RaiseAndSetIfChanged(ref _hasMultiAccount, value); }

        public bool ShowButton { get => _showButton; private set => this.RaiseAndSetIfChanged(ref _showButton, value); }

        /// <summary>
        /// Runs the game for each checked user whose game is not running yet.
        /// </summary>
        public ICommand CheckedPlayCommand => checkedPlayCommand ?? (checkedPlayCommand = CommandFactory.Create(ct => PlayCheckedAsync()));

        protected override void DisposeManagedResource()
        {
            // Flagged before the subscription is disposed, so the callback's check stops updates
            // from then on.
            _disposed = true;
            _gameUsersSubscription?.Dispose();
            base.DisposeManagedResource();
        }

        private async Task PlayCheckedAsync()
        {
            // ToArray takes a snapshot, so the list can change during the awaits without breaking
            // the loop. Example: with A checked and running, B checked and C unchecked, only B is
            // run.
            foreach (var gameUser in _multiPlayUsers.Where(x => x.IsSelected && !x.IsRunningProcess).ToArray())
            {
                // Users start one after another; if a start throws, the later users are not
                // started.
                await _gamePlayManager.RunGameAsync(gameUser.UserId, _gameInfo);
            }
        }
    }
}
