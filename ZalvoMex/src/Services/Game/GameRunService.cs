/*
 * Runs a game for one signed-in user after a fixed sequence of checks, each of which ends the run
 * with false after telling the user or logging. Most checks are delegated to
 * GamePlayPreparationService, the status provider, the update checker and the requirement package
 * service. When all of them pass, it runs the folder's install script and builds an execute job
 * handler that reports to GameStatusManager. It then hands the launch to GamePlayController, with
 * the process module update as the step before the game starts. updateRequiredHandler is the
 * caller's way of asking for an update or a file check.
 */
using Formula.Core.Handlers;
using Formula.Data.Game;
using Formula.Services.Log.Handlers;
using Formula.Updaters.Data;
using Formula.View.Core;
using ZalvoMex.Exceptions;
using ZalvoMex.Handlers;
using ZalvoMex.Managers;
using ZalvoMex.Models;
using ZalvoMex.Services.GameJobs;
using System;
using System.Windows;
using ZalvoMex.Services.Dialog;
using ZalvoMex.Services.Logging;
using ZalvoMex.Services.Modules;
using ZalvoMex.Services.Script;
using ZalvoMex.Services.UpdateSystem;
using System.Threading.Tasks;
using Formula.Data.Modules;

namespace ZalvoMex.Services.Game
{
    /// <summary>
    /// Runs a game once preparation, maintenance, module and package checks pass.
    /// </summary>
    public sealed class GameRunService : IGameRunService
    {
        private readonly AppSettingProcessor _appSettingProcessor;
        private readonly ICloudFileSyncController _cloudFileSyncController;
        private readonly IDialogMessageService _dialogMessage;
        private readonly IGameInfoManager _gameInfoManager;
        private readonly IGameDataService _gameDataService;
        private readonly IGameLogger _gameLogger;
        private readonly IGamePlayController _gamePlayController;
        private readonly IGamePlayPreparationService _gamePlayPreparationService;
        private readonly IGameServiceStatusProvider _gameServiceStatusProvider;
        private readonly IGameStatusManager _gameStatusManager;
        private readonly IGameUserContext _gameUserContext;
        private readonly IMaintenanceHandler _maintenanceHandler;
        private readonly IModuleService _moduleService;
        private readonly INavigateService _navigateService;
        private readonly IPurpleScriptService _purpleScriptService;
        private readonly IRequirementPackageService _requirementPackageService;
        private readonly IUpdateInfoChecker _updateInfoChecker;
        /// <summary>
        /// Upper bound on waiting for the process module update before running.
        /// </summary>
        public static readonly TimeSpan ProcessModuleUpdateTimeout = TimeSpan.FromMinutes(2);

        public GameRunService(AppSettingProcessor appSettingProcessor, ICloudFileSyncController cloudFileSyncController, IDialogMessageService dialogMessage,
            IGameInfoManager gameInfoManager, IGameDataService gameDataService, IGameLogger gameLogger, IGamePlayController gamePlayController,
            IGamePlayPreparationService gamePlayPreparationService, IGameServiceStatusProvider gameServiceStatusProvider, IGameStatusManager gameStatusManager,
            IGameUserContext gameUserContext, IMaintenanceHandler maintenanceHandler, IModuleService moduleService, INavigateService navigateService,
            IPurpleScriptService purpleScriptService, IRequirementPackageService requirementPackageService, IUpdateInfoChecker updateInfoChecker)
        {
            _appSettingProcessor = appSettingProcessor;
            _cloudFileSyncController = cloudFileSyncController;
            _dialogMessage = dialogMessage;
            _gameInfoManager = gameInfoManager;
            _gameDataService = gameDataService;
            _gameLogger = gameLogger;
            _gamePlayController = gamePlayController;
            _gamePlayPreparationService = gamePlayPreparationService;
            _gameServiceStatusProvider = gameServiceStatusProvider;
            _gameStatusManager = gameStatusManager;
            _gameUserContext = gameUserContext;
            _maintenanceHandler = maintenanceHandler;
            _moduleService = moduleService;
            _navigateService = navigateService;
            _purpleScriptService = purpleScriptService;
            _requirementPackageService = requirementPackageService;
            _updateInfoChecker = updateInfoChecker;
        }

        /// <summary>
        /// The game runs for its user once every check passes, in this order: the game not already
        /// running for the user, maintenance, the install, the policies and purchase, the channel,
        /// the internet cafe's charge, no update waiting, the update server, the files, the exe, the
        /// prerequisites and the folder's install script. An update or file check that must come
        /// first goes to updateRequiredHandler. The process module update runs as part of the launch.
        /// False when a check kept the game from running.
        /// </summary>
        public async Task<bool> RunGameAsync(string userId, GameInfo gameInfo, bool isRemote, bool ignoreRunningProcess, Func<string, Task> updateRequiredHandler)
        {
            // A user with no entry for the build, or with an entry lacking a platform session,
            // cannot run it; the later checks rely on gameUser.PurpleUser.
            var gameUser = _gameUserContext.GetGameUser(userId, gameInfo.BuildId);
            if (gameUser?.PurpleUser == null)
            {
                _gameLogger.WriteLog($"[GameRunService] {gameInfo.GameId}: {userId} is no signed-in user of the build");
                return false;
            }

            _gameLogger.WriteLog($"[GameRunService] {gameInfo.GameId}: run for {userId}{(isRemote ? " (remote)" : string.Empty)}");
            // IsRunningProcess belongs to this user's entry, so another user can still run the
            // same build; ignoreRunningProcess skips this check.
            if (!ignoreRunningProcess && gameUser.IsRunningProcess)
            {
                _dialogMessage.ShowAlertMessage($"{gameInfo.Name} is already running.");
                return false;
            }

            // Users who hold a maintenance role pass even during maintenance, since the core
            // provider leaves them out of the maintenance check.
            if (await _gameServiceStatusProvider.IsMaintenanceAsync(gameInfo).ConfigureAwait(false))
            {
                _dialogMessage.ShowAlertMessage($"{gameInfo.Name} is under maintenance.");
                return false;
            }

            // The checks short-circuit in order: the install info is read again first, so policies
            // are only asked for an installed game, and the internet cafe charge dialog only
            // appears after the policies and the channel pass.
            if (!_gamePlayPreparationService.ValidateInstallInfo(gameInfo)
                || !await _gamePlayPreparationService.VerifyGamePolicyAsync(gameInfo, gameUser).ConfigureAwait(false)
                || !await _gamePlayPreparationService.ValidateChannelPermissionAsync(gameInfo, gameUser).ConfigureAwait(false)
                || !await _gamePlayPreparationService.CheckInternetCafeChargeAsync(gameInfo, gameUser).ConfigureAwait(false))
            {
                return false;
            }

            // The update check comes before the service info. The handler receives a message and
            // the run ends with false whatever the handler does; GamePlayManager's handler may
            // start an update that runs the game again later.
            if (await _updateInfoChecker.NeedsUpdateAsync(gameInfo.UpdateInfo).ConfigureAwait(false))
            {
                await updateRequiredHandler($"{gameInfo.Name} must be updated before play.").ConfigureAwait(false);
                return false;
            }

            // The update server's info for the game; a null or unsuccessful answer stops the run
            // in ValidateUpdateServer.
            var companyServiceInfo = await _updateInfoChecker.GetCompanyServiceInfoAsync(gameInfo.UpdateInfo).ConfigureAwait(false);
            if (!_gamePlayPreparationService.ValidateUpdateServer(gameInfo, companyServiceInfo))
            {
                return false;
            }

            // The hash check runs only when the files do not already stand, that is, when the
            // service asks for the check and the user has no test role. A failed hash check asks
            // for a file check through the handler.
            if (!await _gamePlayPreparationService.ValidateFilesAsync(gameInfo, gameUser, companyServiceInfo).ConfigureAwait(false)
                && !await _updateInfoChecker.ValidFilesHashAsync(gameInfo.UpdateInfo).ConfigureAwait(false))
            {
                await updateRequiredHandler($"{gameInfo.Name}: the game's files must be checked before play.").ConfigureAwait(false);
                return false;
            }

            // Null when the client exe is missing; the user has already been alerted in that case.
            var gameExeFileInfo = _gamePlayPreparationService.VerifyGameExeFile(gameInfo, gameUser, companyServiceInfo);
            // Prerequisites are installed only when they are needed, and a failed install stops
            // the run.
            if (gameExeFileInfo == null
                || (_requirementPackageService.GetNeedsInstalled(gameInfo) && !await _requirementPackageService.InstallAsync(gameInfo).ConfigureAwait(false)))
            {
                return false;
            }

            // The install script runs before every launch for which the script service gives a
            // ticket; its outcome does not stop the run.
            var ticket = await _purpleScriptService.GetCanExecuteInstallationAsync(gameInfo).ConfigureAwait(false);
            if (ticket.HasValue)
            {
                await _purpleScriptService.ExecuteInstallScriptAsync(ticket.Value).ConfigureAwait(false);
            }

            // Progress, state changes and the run result go to GameStatusManager; an error also
            // shows the user the job's error.
            var handler = new GameExecuteJobHandler(gameInfo, _gameStatusManager.SetProgressAsync, async state => await _gameStatusManager.SetChangedStateAsync(state).ConfigureAwait(false),
                _gameStatusManager.SetRunGameStateAsync, async result =>
                {
                    _dialogMessage.ShowAlertMessage($"{gameInfo.Name} could not start: {result.GameStateResult?.GameServiceError}");
                    await _gameStatusManager.SetErrorStateAsync(result).ConfigureAwait(false);
                });
            // The module update is passed as a delegate, so it runs inside the controller's
            // RunAsync before the token is fetched and the job is queued.
            await _gamePlayController.RunAsync(gameInfo, gameUser, gameExeFileInfo, handler, null, UpdateProcessModuleAsync).ConfigureAwait(false);
            // Called once the launch job is handed over, not once the game is up; true means the
            // same.
            _appSettingProcessor.ProcessGameStarted();
            return true;
        }

        /// <summary>
        /// The process module (PurpleZone) is brought up to date, waited for at most
        /// <see cref="ProcessModuleUpdateTimeout"/>.
        /// </summary>
        private async Task UpdateProcessModuleAsync()
        {
            // Waits at most ProcessModuleUpdateTimeout. For example, an update taking three
            // minutes lets the launch go on at two, while the update keeps running and its outcome
            // is not observed here.
            await Task.WhenAny(_moduleService.StartUpdateAllAsync(new[] { ModulePods.PurpleZone }), Task.Delay(ProcessModuleUpdateTimeout)).ConfigureAwait(false);
        }
    }
}
