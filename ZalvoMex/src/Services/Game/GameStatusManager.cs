/*
 * Owns the status shown for each game build and keeps the build's progress context and its game
 * users' ServiceStatus in step. Most context reads and writes go through RunAsync, which hands the
 * work to the per-build TaskManager from GameTaskManager, so one build's status changes follow the
 * order they were asked for while other builds go on independently. Job handlers call SetProgress,
 * SetChangedState, SetInstallCompletedState, SetUpdateCompletedState and SetErrorState as a job
 * runs, and TryBeginUpdateAsync claims a build before its job is queued. The status itself is
 * worked out by IGameServiceStatusProvider.
 */
using Formula.Core;
using Formula.Data.Game;
using Formula.Data.GameServices;
using Formula.Data.Models;
using Formula.Services.Log.Handlers;
using ZalvoMex.Events;
using ZalvoMex.Models;
using ZalvoMex.Models.GameUsers;
using ZalvoMex.Services.Presenters;
using ZalvoMex.Services.UpdateCenter;
using System.Reactive.Linq;
using System.Windows;
using System;
using System.Linq;
using System.Threading.Tasks;
using ZalvoMex.Services.GameJobs;
using ZalvoMex.Services.SelfUpdate;

namespace ZalvoMex.Services.Game
{
    /// <summary>
    /// Keeps each game's displayed status in step with its service status and tasks.
    /// </summary>
    public class GameStatusManager : IGameStatusManager
    {
        private readonly IGameServiceStatusProvider _gameServiceStatusProvider;
        private readonly IGameUserStateHandler _gameUserStateHandler;
        private readonly IProgressContextManager _progressContextManager;
        private readonly SelfUpdateContext _selfUpdateContext;
        private readonly IPresenterServiceProvider _presenterServiceProvider;
        private readonly IGameUserContext _gameUserContext;
        private readonly IGameChecker _gameChecker;
        private readonly ILogHandler _logHandler;
        /// <summary>
        /// Per-game task managers that order status updates.
        /// </summary>
        private readonly GameTaskManager _gameTaskManager;

        public GameStatusManager(IGameServiceStatusProvider gameServiceStatusProvider, IGameUserStateHandler gameUserStateHandler, IProgressContextManager progressContextManager,
            SelfUpdateContext selfUpdateContext, IPresenterServiceProvider presenterServiceProvider, IGameUserContext gameUserContext, IGameChecker gameChecker,
            ILogHandler logHandler, GameTaskManager gameTaskManager)
        {
            _gameServiceStatusProvider = gameServiceStatusProvider;
            _gameUserStateHandler = gameUserStateHandler;
            _progressContextManager = progressContextManager;
            _selfUpdateContext = selfUpdateContext;
            _presenterServiceProvider = presenterServiceProvider;
            _gameUserContext = gameUserContext;
            _gameChecker = gameChecker;
            _logHandler = logHandler;
            _gameTaskManager = gameTaskManager;
        }

        /// <summary>
        /// No job works on the game and none of its users runs it.
        /// </summary>
        public bool CanUninstallGame(GameInfo gameInfo)
        {
            // The working status is read from this build's context only, but running processes are
            // checked across every build of the game id.
            return !IsWorking(Context(gameInfo).GameServiceStatus) && !_gameUserContext.GetGameUsersByGameId(gameInfo.GameId).Any(x => x.IsRunningProcess);
        }

        /// <summary>
        /// An update starts on a game no job works on; the update that follows an install starts
        /// while the install's status stands.
        /// </summary>
        public bool CanUpdateGame(GameInfo gameInfo, UpdateRequestType updateRequestType = UpdateRequestType.Normal, bool ignoreWorkingStatus = false)
        {
            var status = Context(gameInfo).GameServiceStatus;
            // For example, Installing with InstallUpdate gives true, Installing with Normal gives
            // false, and Installed gives true.
            return ignoreWorkingStatus || !IsWorking(status) || (updateRequestType == UpdateRequestType.InstallUpdate && status == GameServiceStatus.Installing);
        }

        /// <summary>
        /// Reports the status for the main game user with no ignore flags set.
        /// </summary>
        public Task<GameServiceStatusInfo> GetCurrentStatusInfoAsync(GameInfo gameInfo) => _gameServiceStatusProvider.GetStatusInfoAsync(gameInfo);

        public Task<GameServiceStatusInfo> GetStatusInfoAsync(GameInfo gameInfo, GameUser gameUser = null, bool ignoreWorkingStatus = false, bool ignorePlayingStatus = false,
            GameServiceStatus? ignoreCheckingStatus = null)
        {
            return _gameServiceStatusProvider.GetStatusInfoAsync(gameInfo, gameUser, ignoreWorkingStatus, ignorePlayingStatus, ignoreCheckingStatus);
        }

        /// <summary>
        /// The status goes to the game's users (or the one given), and with updateContext to the
        /// game's context, in the order the updates come.
        /// </summary>
        public Task UpdateStatusAsync(GameInfo gameInfo, GameUser gameUser = null, bool ignoreWorkingStatus = false, bool ignorePlayingStatus = false,
            GameServiceStatus? ignoreCheckingStatus = null, bool updateContext = false, Func<bool> predicate = null)
        {
            // Runs on the build's task manager. The predicate is checked after the status is
            // worked out, so a caller can drop the result on the state at that moment; when it is
            // false, the computed status is returned without being applied.
            return RunAsync(gameInfo, async () =>
            {
                var statusInfo = await GetStatusInfoAsync(gameInfo, gameUser, ignoreWorkingStatus, ignorePlayingStatus, ignoreCheckingStatus).ConfigureAwait(false);
                if (predicate != null && !predicate())
                {
                    return statusInfo;
                }

                // The users always take the status; the build's context takes it only with
                // updateContext.
                _gameUserStateHandler.SetGameServiceStatus(gameInfo.GameId, statusInfo, gameUser);
                if (updateContext)
                {
                    _progressContextManager.SetGameServiceStatusInfo(gameInfo.BuildId, statusInfo);
                }

                return statusInfo;
            });
        }

        /// <summary>
        /// An update is kept back while the launcher checks or updates itself, and while the game
        /// runs for one of its users.
        /// </summary>
        public Task UpdateUpdatableStatusAsync(GameInfo gameInfo)
        {
            // Worked out when called, outside the queue; only the write to the context is queued.
            // The launcher's self-update wins over a running game: CopyFiles with a running user
            // gives PurpleUpdate.
            var selfUpdateStatus = _selfUpdateContext.MinorSelfUpdateStatus;
            var disabledUpdateType = selfUpdateStatus == SelfUpdateStatus.CheckVersion ? DisabledUpdateType.PurpleCheck
                : selfUpdateStatus == SelfUpdateStatus.CopyFiles || selfUpdateStatus == SelfUpdateStatus.CheckFiles || selfUpdateStatus == SelfUpdateStatus.Updating ? DisabledUpdateType.PurpleUpdate
                : _gameUserContext.GetGameUsersByGameId(gameInfo.GameId).Any(x => x.IsRunningProcess) ? DisabledUpdateType.Running
                : DisabledUpdateType.None;
            return RunAsync(gameInfo, () =>
            {
                // Only the concrete UpdateStatusContext has the field; for any other context
                // nothing is written, yet the computed value is still returned.
                if (Context(gameInfo) is UpdateStatusContext context)
                {
                    context.DisabledUpdateType = disabledUpdateType;
                }

                return Task.FromResult(disabledUpdateType);
            });
        }

        /// <summary>
        /// The status a file check would start from, kept as the game's common status.
        /// </summary>
        public Task<GameServiceStatus> UpdateCheckableStatusAsync(GameInfo gameInfo)
        {
            return RunAsync(gameInfo, async () =>
            {
                // The main user's status, which keeps a working status when one is set.
                var status = (await GetStatusInfoAsync(gameInfo).ConfigureAwait(false)).CurrentGameServiceStatus;
                Context(gameInfo).GameCommonStatus = status;
                return status;
            });
        }

        public Task SetGameCommonStatusAsync(GameInfo gameInfo, GameServiceStatus gameServiceStatus)
        {
            // The assignment's value becomes the task's result.
            return RunAsync(gameInfo, () => Task.FromResult(Context(gameInfo).GameCommonStatus = gameServiceStatus));
        }

        /// <summary>
        /// Compares and sets in one queued step, so of two callers expecting the same status, the
        /// one queued second sees the new value and gets false.
        /// </summary>
        public Task<bool> TrySetGameCommonStatusAsync(GameInfo gameInfo, GameServiceStatus expectedStatus, GameServiceStatus gameServiceStatus)
        {
            return RunAsync(gameInfo, () =>
            {
                var context = Context(gameInfo);
                if (context.GameCommonStatus != expectedStatus)
                {
                    return Task.FromResult(false);
                }

                context.GameCommonStatus = gameServiceStatus;
                return Task.FromResult(true);
            });
        }

        /// <summary>
        /// The game's context takes the update's status at once, so that a second request sees
        /// it at work.
        /// </summary>
        public Task<bool> TryBeginUpdateAsync(GameInfo gameInfo, UpdateRequestType updateRequestType, GameServiceStatus gameServiceStatus, bool ignoreWorkingStatus = false)
        {
            return RunAsync(gameInfo, () =>
            {
                // Checking and setting happen in one queued step. With two update requests for
                // build B, the first sets Updating, and the second, queued behind it, then finds a
                // working status and gets false.
                if (!CanUpdateGame(gameInfo, updateRequestType, ignoreWorkingStatus))
                {
                    return Task.FromResult(false);
                }

                // Set at once, before any job exists, so GetStatusInfoAsync keeps reporting this
                // working status until a job or a recompute replaces it.
                Context(gameInfo).GameServiceStatus = gameServiceStatus;
                return Task.FromResult(true);
            });
        }

        /// <summary>
        /// Not queued: the user's status is written first, then the user's playing status is copied
        /// into the context.
        /// </summary>
        public Task SetGamePlayingStatusAsync(GameInfo gameInfo, GameUser gameUser, GameServiceStatus gameServiceStatus)
        {
            _gameUserStateHandler.SetGameUserPlayingStatus(gameUser, gameServiceStatus);
            Context(gameInfo).GamePlayingStatus = gameUser.PlayingStatus;
            return Task.CompletedTask;
        }

        public Task SetProgressAsync(GameJobProgress progress)
        {
            _presenterServiceProvider.OnProgressChanged(progress);
            return Task.CompletedTask;
        }

        /// <summary>
        /// The install's end is shown; the game keeps the install's status, since the download
        /// follows as the install's next job.
        /// </summary>
        public Task<GameServiceStatusInfo> SetInstallCompletedStateAsync(GameJobResult result)
        {
            // Only the presenters are told. The status is not worked out again, so the context
            // keeps Installing while the download follows.
            _presenterServiceProvider.OnProgressCompleted(result);
            return Task.FromResult(_gameServiceStatusProvider.GetContextStatusInfo(result.GameInfo));
        }

        /// <summary>
        /// The update's end is shown; the game's status is worked out anew, past the job's own.
        /// </summary>
        public Task<GameServiceStatusInfo> SetUpdateCompletedStateAsync(GameJobResult result, bool ignoreUninstall = false, bool setIsRunningProcess = false)
        {
            // With setIsRunningProcess, each user's running flag is derived again from whether a
            // process id is known.
            if (setIsRunningProcess)
            {
                foreach (var gameUser in _gameUserContext.GetGameUsers(result.GameInfo.BuildId))
                {
                    gameUser.IsRunningProcess = gameUser.ProcessId != null;
                }
            }

            return SetCompletedStateAsync(result, ignoreUninstall ? GameServiceStatus.Uninstalling : (GameServiceStatus?)null);
        }

        /// <summary>
        /// A job's new status goes to its presenters and to the game's context.
        /// </summary>
        public Task<GameServiceStatusInfo> SetChangedStateAsync(GameJobState state)
        {
            // The presenters are told at once, outside the queue; only the write to the context is
            // queued.
            _presenterServiceProvider.OnProgressStateChanged(state);
            _presenterServiceProvider.OnUpdateStateChanged(state);
            return RunAsync(state.GameInfo, () =>
            {
                var context = Context(state.GameInfo);
                context.UpdateMode = state.UpdateMode;
                context.GameServiceStatus = state.GameServiceStatus;
                // Carries no player status, and keeps the context's play status.
                var statusInfo = new GameServiceStatusInfo(state.GameServiceStatus, null, context.PlayStatus);
                // Goes to every user of the game id, across all its builds.
                _gameUserStateHandler.SetGameServiceStatus(state.GameInfo.GameId, statusInfo);
                return Task.FromResult(statusInfo);
            });
        }

        public Task<GameServiceStatusInfo> SetErrorStateAsync(GameJobResult result)
        {
            // Logged, then handled by the same completion path as a success, so the status is
            // worked out past the job's own.
            _logHandler.WriteError($"[GameStatusManager] {result.GameInfo.GameId}: {result.GameStateResult?.GameServiceError}");
            return SetCompletedStateAsync(result);
        }

        /// <summary>
        /// The run's result goes to the game state presenters; the game's context shows how the
        /// game's main user plays.
        /// </summary>
        public Task SetRunGameStateAsync(GameJobResult result)
        {
            // Not queued. The context shows the main user's playing status, or None when the build
            // has no main user entry.
            _presenterServiceProvider.OnRunGameStateChanged(result);
            Context(result.GameInfo).GamePlayingStatus = _gameUserContext.GetMainGameUser(result.GameInfo.BuildId)?.PlayingStatus ?? GamePlayingStatus.None;
            return Task.CompletedTask;
        }

        private Task<GameServiceStatusInfo> SetCompletedStateAsync(GameJobResult result, GameServiceStatus? ignoreCheckingStatus = null)
        {
            // The context still holds the job's working status, which would otherwise be kept, so
            // the recompute ignores working statuses.
            _presenterServiceProvider.OnProgressCompleted(result);
            return RunAsync(result.GameInfo, async () =>
            {
                var statusInfo = await GetStatusInfoAsync(result.GameInfo, ignoreWorkingStatus: true, ignoreCheckingStatus: ignoreCheckingStatus).ConfigureAwait(false);
                // The context and every user of the game take the same result.
                _progressContextManager.SetGameServiceStatusInfo(result.GameInfo.BuildId, statusInfo);
                _gameUserStateHandler.SetGameServiceStatus(result.GameInfo.GameId, statusInfo);
                return statusInfo;
            });
        }

        private IUpdateStatusContext Context(GameInfo gameInfo) => _progressContextManager.Get(gameInfo.BuildId);

        /// <summary>
        /// Keyed by the build id's value, so each build has its own ordered queue.
        /// </summary>
        private Task<T> RunAsync<T>(GameInfo gameInfo, Func<Task<T>> work) => _gameTaskManager.Get(gameInfo.BuildId.Value).RunAsync(work);

        /// <summary>
        /// The same four statuses the status provider treats as work under way.
        /// </summary>
        private static bool IsWorking(GameServiceStatus status) =>
            status == GameServiceStatus.Installing || status == GameServiceStatus.Updating || status == GameServiceStatus.CheckingFiles || status == GameServiceStatus.Uninstalling;
    }
}
