/*
 * Entry point for game actions from the UI and other services. Each install, update or file check
 * first claims the build through GameStatusManager.TryBeginUpdateAsync, which sets the working
 * status at once so that a second request for the same build is refused. The job then goes to
 * GamePlayController with a handler whose callbacks route progress, state changes, completion and
 * errors into GameStatusManager, the push message service and the user's installed-games list.
 * Runs go through GameRunService; when an update must come first, the user is asked and an update
 * with autoRun follows. The status methods are thin wrappers over
 * GameStatusManager.UpdateStatusAsync with different ignore flags.
 */
using Formula.Core;
using Formula.Core.Handlers;
using Formula.Data;
using Formula.Data.Game;
using Formula.Data.GameServices;
using Formula.Services.Log.Handlers;
using Formula.View.Core;
using Formula.Updaters.Data;
using ZalvoMex.Events;
using ZalvoMex.Handlers;
using ZalvoMex.Models;
using ZalvoMex.Services.Dialog;
using ZalvoMex.Services.Logging;
using ZalvoMex.Services.Notifications;
using ZalvoMex.Services.SignIn;
using ZalvoMex.Services.UpdateCenter;
using ZalvoMex.Services.UpdateSystem;
using System.Windows;
using System.Threading.Tasks;
using ZalvoMex.Managers;
using ZalvoMex.Models.GameUsers;
using ZalvoMex.Models.Install;
using ZalvoMex.Services.GameJobs;

namespace ZalvoMex.Services.Game
{
    /// <summary>
    /// Entry point for game actions; it checks state and shows dialogs, then hands jobs to the play
    /// controller.
    /// </summary>
    public sealed class GamePlayManager : IGamePlayManager
    {
        /// <summary>
        /// Dialogs shown when an action is refused or fails.
        /// </summary>
        private readonly IDialogMessageService _dialogMessage;
        private readonly IGameChecker _gameChecker;
        private readonly IGameDataService _gameDataService;
        private readonly IGameInfoManager _gameInfoManager;
        private readonly IGameInfoService _gameInfoService;
        private readonly IGameLogger _gameLogger;
        private readonly IGamePlayController _gamePlayController;
        /// <summary>
        /// Runs the checks that must pass before play begins: policy, files, channel, internet cafe
        /// charge.
        /// </summary>
        private readonly IGamePlayPreparationService _gamePlayPreparationService;
        private readonly IGameRunService _gameRunService;
        private readonly IGameServiceStatusProvider _gameServiceStatusProvider;
        private readonly IGameStatusManager _gameStatusManager;
        private readonly IMyGameService _myGameService;
        private readonly INavigateService _navigateService;
        private readonly ISystemPushMessageService _systemPushMessageService;
        private readonly IUpdateCenterContextSupplier _updateCenterContextSupplier;

        public GamePlayManager(IDialogMessageService dialogMessage, IGameChecker gameChecker, IGameDataService gameDataService, IGameInfoManager gameInfoManager,
            IGameInfoService gameInfoService, IGameLogger gameLogger, IGamePlayController gamePlayController, IGamePlayPreparationService gamePlayPreparationService,
            IGameRunService gameRunService, IGameServiceStatusProvider gameServiceStatusProvider, IGameStatusManager gameStatusManager, IMyGameService myGameService,
            INavigateService navigateService, ISystemPushMessageService systemPushMessageService, IUpdateCenterContextSupplier updateCenterContextSupplier)
        {
            _dialogMessage = dialogMessage;
            _gameChecker = gameChecker;
            _gameDataService = gameDataService;
            _gameInfoManager = gameInfoManager;
            _gameInfoService = gameInfoService;
            _gameLogger = gameLogger;
            _gamePlayController = gamePlayController;
            _gamePlayPreparationService = gamePlayPreparationService;
            _gameRunService = gameRunService;
            _gameServiceStatusProvider = gameServiceStatusProvider;
            _gameStatusManager = gameStatusManager;
            _myGameService = myGameService;
            _navigateService = navigateService;
            _systemPushMessageService = systemPushMessageService;
            _updateCenterContextSupplier = updateCenterContextSupplier;
        }

        public async Task StartCheckFilesAsync(string userId, GameInfo gameInfo, UpdateRequestType updateRequestType)
        {
            // False when a job already works on the build; in that case nothing is queued and the
            // status is left as it was.
            if (!await _gameStatusManager.TryBeginUpdateAsync(gameInfo, updateRequestType, GameServiceStatus.CheckingFiles).ConfigureAwait(false))
            {
                return;
            }

            // On completion the status is worked out anew and the update-completed toast is
            // queued. On error, OnErrorAsync sees the CheckFiles mode and queues the file check
            // toast.
            await _gamePlayController.CheckFilesAsync(gameInfo, new GameCheckFilesJobHandler(gameInfo, OnUpdateProgressAsync, OnChangedAsync,
                async result =>
                {
                    await _gameStatusManager.SetUpdateCompletedStateAsync(result).ConfigureAwait(false);
                    _systemPushMessageService.NotifyGameUpdateCompleted(gameInfo);
                }, OnErrorAsync)).ConfigureAwait(false);
        }

        /// <summary>
        /// Without options the game goes to the folder its update info names. The download
        /// follows the install as its next job.
        /// </summary>
        public async Task StartInstallAsync(GameInfo gameInfo, UpdateRequestType updateRequestType, GameInstallationOptions gameInstallationOptions = null)
        {
            // The claim uses Installing, so the follow-up update, which is built directly below,
            // runs while that status stands.
            if (!await _gameStatusManager.TryBeginUpdateAsync(gameInfo, updateRequestType, GameServiceStatus.Installing).ConfigureAwait(false))
            {
                return;
            }

            _gameLogger.WriteLog($"[GamePlayManager] {gameInfo.GameId}: install ({updateRequestType})");
            // Default options take the target folder from the update info, which is null when the
            // game has none; the other option values are fixed here.
            var options = gameInstallationOptions ?? new GameInstallationOptions(gameInfo, gameInfo.UpdateInfo?.TargetDirectory, null, false, 0, true);
            // The last delegate builds the follow-up download as an update job with InstallUpdate,
            // no user and no autoRun. It is built directly rather than through StartUpdateAsync,
            // so it does not claim the build again. Its request type later makes OnErrorAsync
            // choose the download error toast.
            await _gamePlayController.InstallAsync(gameInfo, new GameInstallJobHandler(gameInfo, GameInstallerType.SilentDownload, options,
                _gameStatusManager.SetProgressAsync, OnChangedAsync, async result => await _gameStatusManager.SetInstallCompletedStateAsync(result).ConfigureAwait(false), OnErrorAsync,
                result => Task.FromResult(_gamePlayController.CreateUpdateJobBuilder(result.GameInfo, CreateUpdateJobHandler(null, result.GameInfo, UpdateRequestType.InstallUpdate, false)))))
                .ConfigureAwait(false);
        }

        /// <summary>
        /// A reinstall is an uninstall whose completion starts a normal install, but only when the
        /// uninstall succeeded.
        /// </summary>
        public Task StartReinstallAsync(GameInfo gameInfo) => UninstallGameAsync(gameInfo, true);

        public Task StartUninstallAsync(GameInfo gameInfo) => UninstallGameAsync(gameInfo);

        /// <summary>
        /// With autoRun, the game runs for the user once the update succeeds.
        /// </summary>
        public async Task<bool> StartUpdateAsync(string userId, GameInfo gameInfo, UpdateRequestType updateRequestType, bool ignoreWorkingStatus = false, bool autoRun = false, bool reinstall = false)
        {
            // ignoreWorkingStatus is given both to the claim and to the job handler. The claim
            // lets the update start over a working status.
            if (!await _gameStatusManager.TryBeginUpdateAsync(gameInfo, updateRequestType, GameServiceStatus.Updating, ignoreWorkingStatus).ConfigureAwait(false))
            {
                return false;
            }

            // True once the job is handed to the controller, not when the update finishes.
            await _gamePlayController.UpdateAsync(gameInfo, CreateUpdateJobHandler(userId, gameInfo, updateRequestType, autoRun, ignoreWorkingStatus)).ConfigureAwait(false);
            return true;
        }

        /// <summary>
        /// The job the game's status tells is cancelled.
        /// </summary>
        public Task CancelAsync(GameInfo gameInfo)
        {
            // The context's status picks the channel: Installing goes to the install channel and
            // CheckingFiles to the file check. Any other status, including Uninstalling or a plain
            // Installed, goes to the update cancel.
            switch (_gameServiceStatusProvider.GetContextStatusInfo(gameInfo).CurrentGameServiceStatus)
            {
                case GameServiceStatus.Installing:
                    return _gamePlayController.CancelInstallAsync(gameInfo);
                case GameServiceStatus.CheckingFiles:
                    return _gamePlayController.CancelCheckFilesAsync(gameInfo);
                default:
                    return _gamePlayController.CancelUpdateAsync(gameInfo);
            }
        }

        /// <summary>
        /// The builds whose waiting jobs were dropped show their status again.
        /// </summary>
        public async Task CancelAllPendingAsync()
        {
            // The claim set a working status before the job was queued, so each dropped build's
            // status is worked out again while ignoring that working status.
            foreach (var buildId in await _gamePlayController.CancelAllPendingAsync().ConfigureAwait(false))
            {
                var gameInfo = _gameInfoManager.GetGameInfo(buildId);
                // A build the catalogue no longer knows is skipped.
                if (gameInfo != null)
                {
                    await UpdateGameServiceStatusWithIgnoreWorkingAsync(gameInfo).ConfigureAwait(false);
                }
            }
        }

        public Task PauseUpdateAsync(GameInfo gameInfo) => _gamePlayController.PauseUpdateAsync(gameInfo);

        public Task ResumeUpdateAsync(GameInfo gameInfo) => _gamePlayController.ResumeUpdateAsync(gameInfo);

        /// <summary>
        /// An update that failed elsewhere (the update center) is cancelled; the game shows its status again.
        /// </summary>
        public async Task OccurUpdateErrorAsync(GameInfo gameInfo)
        {
            // The update is cancelled first; the status is then worked out while ignoring the
            // working status that the update left behind.
            await _gamePlayController.CancelUpdateAsync(gameInfo).ConfigureAwait(false);
            await UpdateGameServiceStatusWithIgnoreWorkingAsync(gameInfo).ConfigureAwait(false);
        }

        /// <summary>
        /// When an update or a file check must come first, the user is asked; the game runs once
        /// the update is done.
        /// </summary>
        public Task<bool> RunGameAsync(string userId, GameInfo gameInfo, bool isRemote = false, bool ignoreRunningProcess = false)
        {
            // The callback runs only when GameRunService finds that an update or a file check must
            // come first. Both messages lead to an update here, which is started with autoRun, so
            // the game goes through every run check again once the update is done.
            return _gameRunService.RunGameAsync(userId, gameInfo, isRemote, ignoreRunningProcess, async message =>
            {
                // Any answer but true, such as Cancel or a closed dialog, leaves the game unrun
                // and starts no update.
                if (await _dialogMessage.ShowDialogMessageAsync(message, "OK", "Cancel").ConfigureAwait(false) == true)
                {
                    await StartUpdateAsync(userId, gameInfo, UpdateRequestType.Normal, autoRun: true).ConfigureAwait(false);
                }
            });
        }

        public async Task<bool> NeedsUpdateAsync(GameInfo gameInfo)
        {
            // A game that is not installed never needs an update, and the version comparison is
            // skipped for it.
            return _gameChecker.CheckInstallation(gameInfo) && await _gameChecker.NeedsUpdateAsync(gameInfo).ConfigureAwait(false);
        }

        /// <summary>
        /// GameStatusManager evaluates the predicate after the status is worked out and before it
        /// is applied; a false predicate discards the result.
        /// </summary>
        public Task UpdateGameServiceStatusAsync(GameInfo gameInfo, GameUser gameUser = null, System.Func<bool> predicate = null) =>
            _gameStatusManager.UpdateStatusAsync(gameInfo, gameUser, updateContext: true, predicate: predicate);

        /// <summary>
        /// Ignores the working status kept in the build's context, for use when a job is known to
        /// have ended or been dropped.
        /// </summary>
        public Task UpdateGameServiceStatusWithIgnoreWorkingAsync(GameInfo gameInfo, GameUser gameUser = null) =>
            _gameStatusManager.UpdateStatusAsync(gameInfo, gameUser, ignoreWorkingStatus: true, updateContext: true);

        /// <summary>
        /// Ignores the playing user's status, so the build's own status is reported even while it
        /// runs.
        /// </summary>
        public Task UpdateGameServiceStatusWithIgnorePlayingAsync(GameInfo gameInfo, GameUser gameUser = null) =>
            _gameStatusManager.UpdateStatusAsync(gameInfo, gameUser, ignorePlayingStatus: true, updateContext: true);

        public Task UpdateGameUpdatableStatusAsync(GameInfo gameInfo) => _gameStatusManager.UpdateUpdatableStatusAsync(gameInfo);

        public Task<GameServiceStatus> GetOrUpdateGameCheckableStatusAsync(GameInfo gameInfo) => _gameStatusManager.UpdateCheckableStatusAsync(gameInfo);

        /// <summary>
        /// Must run before any job is queued; until then the controller drops every job.
        /// </summary>
        public Task StartAsync() => _gamePlayController.StartAsync();

        public Task StopAsync() => _gamePlayController.StopAsync();

        /// <summary>
        /// Refused, with the user told, while a job works on the game or it runs; the user's installed games follow
        /// the removal, and with reinstall the install follows it.
        /// </summary>
        public async Task<bool> UninstallGameAsync(GameInfo gameInfo, bool reinstall = false)
        {
            // Refused when a job works on the build, when any user's process runs, or when the
            // agent sees the game running. The agent is asked only when the first check passes.
            if (!_gameStatusManager.CanUninstallGame(gameInfo) || await _gameChecker.CheckPlayingAsync(gameInfo).ConfigureAwait(false))
            {
                _dialogMessage.ShowAlertMessage($"{gameInfo.Name} can't be removed while it is at work or running.");
                return false;
            }

            // Completion refreshes the installed-games list; with reinstall, a normal install
            // follows only on success.
            await _gamePlayController.UninstallAsync(gameInfo, new GameUninstallJobHandler(gameInfo, false, !reinstall, null, _gameStatusManager.SetProgressAsync, OnChangedAsync,
                async result =>
                {
                    await _gameStatusManager.SetUpdateCompletedStateAsync(result).ConfigureAwait(false);
                    await _myGameService.UpdateMyGamesAsync(false, MyGameCategory.InstalledGames).ConfigureAwait(false);
                    if (reinstall && result.GameStateResult.IsSuccess)
                    {
                        await StartInstallAsync(gameInfo, UpdateRequestType.Normal).ConfigureAwait(false);
                    }
                }, OnErrorAsync)).ConfigureAwait(false);
            // True means the uninstall was queued, not that it finished.
            return true;
        }

        /// <summary>
        /// The user's installed games follow an update's end (an install's download is its update), which queues its toast.
        /// </summary>
        private GameUpdateJobHandler CreateUpdateJobHandler(string userId, GameInfo gameInfo, UpdateRequestType updateRequestType, bool autoRun, bool ignoreWorkingStatus = false)
        {
            // Completion works out the status, queues the toast, refreshes the installed games and
            // then, with autoRun, runs the game through RunGameAsync and all its checks.
            return new GameUpdateJobHandler(gameInfo, updateRequestType, OnUpdateProgressAsync, OnChangedAsync, async result =>
            {
                await _gameStatusManager.SetUpdateCompletedStateAsync(result).ConfigureAwait(false);
                _systemPushMessageService.NotifyGameUpdateCompleted(gameInfo);
                await _myGameService.UpdateMyGamesAsync(false, MyGameCategory.InstalledGames).ConfigureAwait(false);
                // Only a successful result runs the game; a failed update leaves it unrun.
                if (autoRun && result.GameStateResult.IsSuccess)
                {
                    await RunGameAsync(userId, gameInfo).ConfigureAwait(false);
                }
            }, OnErrorAsync, ignoreWorkingStatus: ignoreWorkingStatus);
        }

        /// <summary>
        /// An update's or a file check's start (an install's download is its update) queues its toast.
        /// </summary>
        private Task OnUpdateProgressAsync(GameJobProgress progress)
        {
            // The toast is queued only on the Start status; every other progress report only
            // reaches the presenters.
            if (progress.InnerProgress.GameProgressStatus == GameProgressStatus.Start)
            {
                _systemPushMessageService.NotifyGameUpdateStarted(progress.GameInfo);
            }

            return _gameStatusManager.SetProgressAsync(progress);
        }

        private async Task OnChangedAsync(GameJobState state) => await _gameStatusManager.SetChangedStateAsync(state).ConfigureAwait(false);

        /// <summary>
        /// A failed job (not a cancelled one) queues its toast: a file check's, an install's (its download's too), an update's;
        /// an uninstall has none.
        /// </summary>
        private async Task OnErrorAsync(GameJobResult result)
        {
            // Logged before the status changes, with the error taken from the result when it has
            // one.
            _gameLogger.WriteLog($"[GamePlayManager] {result.GameInfo.GameId}: {result.UpdateMode} failed: {result.GameStateResult?.GameServiceError}");
            // The status is set for every failure, including a cancelled one, before any toast is
            // chosen.
            await _gameStatusManager.SetErrorStateAsync(result).ConfigureAwait(false);
            // A cancelled job, or one with UpdateMode.None such as an uninstall, gets no toast.
            if (result.GameStateResult?.IsCanceled == true || result.UpdateMode == UpdateMode.None)
            {
                return;
            }

            // CheckFiles mode is tested first, so a file check never gets the download toast. An
            // install's follow-up update that fails carries InstallUpdate and gets the download
            // error; any other update gets the update error.
            if (result.UpdateMode == UpdateMode.CheckFiles)
            {
                _systemPushMessageService.NotifyGameFileCheckError(result.GameInfo);
            }
            else if (result.UpdateRequestType == UpdateRequestType.InstallUpdate)
            {
                _systemPushMessageService.NotifyGameDownloadError(result.GameInfo);
            }
            else
            {
                _systemPushMessageService.NotifyGameUpdateError(result.GameInfo);
            }
        }
    }
}
