/*
 * Keeps each build's progress context in step with play and with the launcher's self-update. Start
 * builds three subscriptions in one CompositeDisposable. Two of them, on changes of game users and
 * their PlayingStatus and on the play monitor's stopped monitoring, are turned into
 * UpdateGamePlayingStateAsync calls run one at a time; the third copies the self-update status
 * into every context. Stop disposes them, and Start calls Stop first so a second Start does not
 * double them. SubscribeRefreshDisableStatus derives a build's disabled kinds from its context,
 * and InitializeProgressContext seeds a new context.
 */
using Formula.Data.Game;
using Formula.Data.GameServices;
using Formula.Services.Log.Handlers;
using ZalvoMex.Models;
using ZalvoMex.Models.GameUsers;
using ZalvoMex.Services.UpdateCenter;
using System;
using System.Linq;
using System.Threading.Tasks;
using DynamicData;
using ReactiveUI;
using ZalvoMex.Managers;
using ZalvoMex.Services.SelfUpdate;
using System.Reactive;
using ZalvoMex.Events;
using System.Reactive.Disposables;
using System.Reactive.Linq;

namespace ZalvoMex.Services.Game
{
    public class GameContentsController : IGameContentsController
    {
        private readonly AppSettingProcessor _appSettingProcessor;
        private readonly IGameChecker _gameChecker;
        private readonly IGamePlayManager _gamePlayManager;
        private readonly IGamePlayMonitor _gamePlayMonitor;
        private readonly IGameUserContext _gameUserContext;
        private readonly ILogHandler _logHandler;
        private readonly IGameInfoManager _gameInfoManager;
        private readonly IProgressContextManager _progressContextManager;
        private readonly SelfUpdateContext _selfUpdateContext;
        private bool _disposed;
        /// <summary>
        /// Replaced on every Start; the constructor's empty set makes a Stop before any Start
        /// harmless.
        /// </summary>
        private CompositeDisposable _generalEventDisposables;

        public GameContentsController(AppSettingProcessor appSettingProcessor, IGameChecker gameChecker, IGamePlayManager gamePlayManager, IGamePlayMonitor gamePlayMonitor,
            IGameUserContext gameUserContext, ILogHandler logHandler, IGameInfoManager gameInfoManager, IProgressContextManager progressContextManager,
            SelfUpdateContext selfUpdateContext)
        {
            _appSettingProcessor = appSettingProcessor;
            _gameChecker = gameChecker;
            _gamePlayManager = gamePlayManager;
            _gamePlayMonitor = gamePlayMonitor;
            _gameUserContext = gameUserContext;
            _logHandler = logHandler;
            _gameInfoManager = gameInfoManager;
            _progressContextManager = progressContextManager;
            _selfUpdateContext = selfUpdateContext;
            _generalEventDisposables = new CompositeDisposable();
        }

        /// <summary>
        /// From now on a game user's playing state and a stopped play monitoring reach the build's
        /// progress context, and the launcher's self-update status reaches every build's.
        /// </summary>
        public void Start()
        {
            // Disposes the earlier subscriptions before new ones replace them.
            Stop();
            // AutoRefresh re-emits a user whenever its PlayingStatus changes. Each change maps to
            // its item's build id, or, for a range change, the first user's; nulls are dropped and
            // repeats within one change set removed, so three changed users of one build give one
            // update. Concat runs the async updates strictly in order, each after the previous
            // completes, in both the user stream and the monitor stream.
            _generalEventDisposables = new CompositeDisposable(
                _gameUserContext.GetGameUsersChangeSetObservable()
                                .AutoRefresh(user => user.PlayingStatus)
                                .SelectMany(changes => changes.Select(change => change.Item.Current?.BuildId ?? change.Range.FirstOrDefault()?.BuildId).Where(x => x != null).Distinct())
                                .Select(buildId => Observable.FromAsync(() => UpdateGamePlayingStateAsync(buildId)))
                                .Concat()
                                .Subscribe(),
                Observable.FromEventPattern<GameUserEventArgs>(h => _gamePlayMonitor.GameUserMonitoringStopped += h, h => _gamePlayMonitor.GameUserMonitoringStopped -= h)
                          .Select(x => Observable.FromAsync(() => UpdateGamePlayingStateAsync(x.EventArgs.GameUser.BuildId)))
                          .Concat()
                          .Subscribe(),
                _selfUpdateContext.WhenAnyValue(x => x.MinorSelfUpdateStatus)
                                  .Subscribe(status =>
                                  {
                                      // Only contexts that exist when the status changes are set;
                                      // contexts made later take the status from
                                      // InitializeProgressContext.
                                      foreach (var updateStatusContext in _progressContextManager.GetAll())
                                      {
                                          updateStatusContext.SelfUpdateStatus = status;
                                      }
                                  }));
        }

        public void Stop()
        {
            _generalEventDisposables.Dispose();
        }

        /// <summary>
        /// The build's progress context takes the game's playing status, and the game's service
        /// status is brought up to date.
        /// </summary>
        public async Task UpdateGamePlayingStateAsync(BuildId buildId)
        {
            var gameInfo = _gameInfoManager.GetGameInfo(buildId);
            var updateStatusContext = _progressContextManager.Get(buildId);
            // An unknown build, or one without a context, is skipped.
            if (gameInfo == null || updateStatusContext == null)
            {
                return;
            }

            // The playing status is stored before the service status is refreshed; after
            // ConfigureAwait(false), both steps may run on a pool thread.
            updateStatusContext.GamePlayingStatus = await _gameChecker.GetPlayingStatusAsync(gameInfo).ConfigureAwait(false);
            _logHandler.Debug($"[GameContentsController] {gameInfo.GameId}: {updateStatusContext.GamePlayingStatus}");
            await _gamePlayManager.UpdateGameServiceStatusWithIgnoreWorkingAsync(gameInfo).ConfigureAwait(false);
        }

        /// <summary>
        /// Keeps the build's disabled kinds in step with the launcher's self-update and the game's
        /// play: a version check or an update of the launcher disables installing, updating and
        /// running; a played game is not updated.
        /// </summary>
        public IDisposable SubscribeRefreshDisableStatus(BuildId buildId)
        {
            // Only an UpdateStatusContext can be watched; anything else, or no context, gives
            // Disposable.Empty, with nothing to undo.
            var updateStatusContext = _progressContextManager.Get(buildId) as UpdateStatusContext;
            if (updateStatusContext == null)
            {
                return Disposable.Empty;
            }

            // WhenAnyValue emits the current pair at once and again whenever either value changes;
            // the caller owns the returned subscription.
            return updateStatusContext.WhenAnyValue(x => x.SelfUpdateStatus, x => x.GamePlayingStatus).Subscribe(x =>
            {
                var (selfUpdateStatus, gamePlayingStatus) = x;
                // Self-update checks win over play. CheckVersion sets all three kinds to
                // PurpleCheck, and CheckFiles, CopyFiles or Updating set them to PurpleUpdate.
                // Otherwise install and run are None, and update is Running while the game plays,
                // else None.
                var isChecking = selfUpdateStatus == SelfUpdateStatus.CheckVersion;
                var isUpdating = selfUpdateStatus == SelfUpdateStatus.CheckFiles || selfUpdateStatus == SelfUpdateStatus.CopyFiles || selfUpdateStatus == SelfUpdateStatus.Updating;
                updateStatusContext.DisabledInstallType = isChecking ? DisabledInstallType.PurpleCheck : isUpdating ? DisabledInstallType.PurpleUpdate : DisabledInstallType.None;
                updateStatusContext.DisabledRunType = isChecking ? DisabledRunType.PurpleCheck : isUpdating ? DisabledRunType.PurpleUpdate : DisabledRunType.None;
                updateStatusContext.DisabledUpdateType = isChecking ? DisabledUpdateType.PurpleCheck
                    : isUpdating ? DisabledUpdateType.PurpleUpdate
                    : gamePlayingStatus == GamePlayingStatus.Playing ? DisabledUpdateType.Running
                    : DisabledUpdateType.None;
            });
        }

        /// <summary>
        /// A new progress context starts from the launcher's self-update status and, for a build the
        /// catalogue knows, the game's playing status.
        /// </summary>
        public void InitializeProgressContext(IUpdateStatusContext updateStatusContext)
        {
            updateStatusContext.SelfUpdateStatus = _selfUpdateContext.MinorSelfUpdateStatus;
            // A context without game info keeps its playing status as it is.
            if (updateStatusContext.GameInfo != null)
            {
                updateStatusContext.GamePlayingStatus = _gameChecker.GetGamePlayingStatus(updateStatusContext.GameInfo);
            }
        }

        public void Dispose()
        {
            // A second Dispose does nothing.
            if (_disposed)
            {
                return;
            }

            _disposed = true;
            Stop();
        }
    }
}
