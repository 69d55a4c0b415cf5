/*
 * Answers questions about a game's state by asking other services: whether it runs from the agent
 * and the play monitor, versions and install packages from the update info checker, uninstall
 * state and silent-uninstall support from the uninstall registry service, and signed update
 * addresses from the platform's game service. The synchronous CheckInstallation and
 * IsDownloadInstall block on the checker's async calls. It also relays the play monitor's stopped
 * monitoring as GameStatusChanged, and pauses updating builds through the update center.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using Formula.Core;
using Formula.Data.Game;
using Formula.Data.GameServices;
using Formula.Services.Log.Handlers;
using Formula.Services.Platform.Exceptions;
using Formula.Services.Platform.Services;
using Formula.Updaters.Data;
using ZalvoMex.Models;
using ZalvoMex.Models.GameUsers;
using ZalvoMex.Services.Agent;
using ZalvoMex.Services.UpdateCenter;
using ZalvoMex.Services.UpdateSystem;

namespace ZalvoMex.Services.Game
{
    public class GameChecker : IGameChecker
    {
        private readonly IGamePlayMonitor _gamePlayMonitor;
        private readonly ILogHandler _logHandler;
        private readonly IPurpleZoneAgentService _purpleZoneAgentService;
        private readonly IGameUninstallRegistryService _gameUninstallRegistryService;
        private readonly IGameInfoService _gameInfoService;
        private readonly IAppServiceContainer _appServiceContainer;
        private readonly IUpdateInfoChecker _updateInfoChecker;
        /// <summary>
        /// Both Lazy services are resolved only when StopAllDownload first runs.
        /// </summary>
        private readonly Lazy<IProgressContextManager> _lazyProgressContextManager;
        private readonly Lazy<IUpdateCenterTaskHandler> _lazyUpdateCenterTaskHandler;

        public GameChecker(IGamePlayMonitor gamePlayMonitor, ILogHandler logHandler, IPurpleZoneAgentService purpleZoneAgentService,
                           IGameUninstallRegistryService gameUninstallRegistryService, IGameInfoService gameInfoService,
                           IAppServiceContainer appServiceContainer, IUpdateInfoChecker updateInfoChecker,
                           Lazy<IProgressContextManager> lazyProgressContextManager, Lazy<IUpdateCenterTaskHandler> lazyUpdateCenterTaskHandler)
        {
            _gamePlayMonitor = gamePlayMonitor;
            _logHandler = logHandler;
            _purpleZoneAgentService = purpleZoneAgentService;
            _gameUninstallRegistryService = gameUninstallRegistryService;
            _gameInfoService = gameInfoService;
            _appServiceContainer = appServiceContainer;
            _updateInfoChecker = updateInfoChecker;
            _lazyProgressContextManager = lazyProgressContextManager;
            _lazyUpdateCenterTaskHandler = lazyUpdateCenterTaskHandler;
            // A game the agent no longer sees running is no longer playing.
            _gamePlayMonitor.GameUserMonitoringStopped += (sender, e) => GameStatusChanged?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>
        /// Raised with empty arguments, so handlers don't learn which game changed.
        /// </summary>
        public event EventHandler<EventArgs> GameStatusChanged;

        /// <summary>
        /// Whether the agent sees the game running, for any user.
        /// </summary>
        public Task<bool> CheckPlayingAsync(GameInfo gameInfo)
        {
            // No user guid is passed, so the agent is asked about the game id in any instance.
            return _purpleZoneAgentService.CheckRunGameAsync(gameInfo.GameId);
        }

        public GamePlayingStatus GetGamePlayingStatus(GameInfo gameInfo)
        {
            // Reads the play monitor's state alone, with no call to the agent.
            return _gamePlayMonitor.GetPlayingStatus(gameInfo.GameId);
        }

        /// <summary>
        /// A game the agent sees running is playing; otherwise the play monitor tells (Exiting while it ends).
        /// </summary>
        public async Task<GamePlayingStatus> GetPlayingStatusAsync(GameInfo gameInfo)
        {
            // The agent's answer wins: running gives Playing whatever the monitor says, while not
            // running, or no answer, falls back to the monitor, which may still report Exiting.
            return await CheckPlayingAsync(gameInfo).ConfigureAwait(false) ? GamePlayingStatus.Playing : GetGamePlayingStatus(gameInfo);
        }

        public Task<bool> CheckAnyPlayingAsync()
        {
            return _purpleZoneAgentService.CheckRunGameAnyAsync();
        }

        public Task<bool> NeedsUpdateAsync(GameInfo gameInfo)
        {
            return _updateInfoChecker.NeedsUpdateAsync(gameInfo.UpdateInfo);
        }

        public Task<int> GetLocalGlobalVersionAsync(UpdateInfo updateInfo)
        {
            return _updateInfoChecker.GetLocalGlobalVersionAsync(updateInfo);
        }

        public Task<int> GetLatestGlobalVersionAsync(UpdateInfo updateInfo, bool writeConnectionFailedLog = false)
        {
            return _updateInfoChecker.GetLatestGlobalVersionAsync(updateInfo, writeConnectionFailedLog);
        }

        /// <summary>
        /// A failed service info gives UpdateInfoChecker.ConnectionFailed in place of a version; a
        /// successful one casts GlobalVersion to int.
        /// </summary>
        public int GetLatestGlobalVersion(CompanyServiceInfo companyServiceInfo)
        {
            return companyServiceInfo.Success ? (int)companyServiceInfo.GlobalVersion : UpdateInfoChecker.ConnectionFailed;
        }

        /// <summary>
        /// Installed when the game's folder holds a version of it.
        /// </summary>
        public bool CheckInstallation(GameInfo gameInfo)
        {
            // Blocks the calling thread until the local version is read. A version of 0 or below
            // counts as not installed, and no update info gives false without reading.
            return gameInfo.UpdateInfo != null && GetLocalGlobalVersionAsync(gameInfo.UpdateInfo).GetAwaiter().GetResult() > 0;
        }

        public bool CheckUninstalling(GameInfo gameInfo)
        {
            return _gameUninstallRegistryService.IsGameUninstalling(gameInfo);
        }

        /// <summary>
        /// A game whose uninstall entry the registry service knows can be uninstalled silently.
        /// </summary>
        public bool IsSupportSilentUninstall(GameInfo gameInfo)
        {
            // No update info gives false; otherwise the launcher's key must name the target
            // directory as its install location.
            return gameInfo.UpdateInfo != null && _gameUninstallRegistryService.GetUninstallRegistryInfo(gameInfo.UpdateInfo.TargetDirectory, gameInfo) != null;
        }

        /// <summary>
        /// A game that the update server offers as a full installer download.
        /// </summary>
        public bool IsDownloadInstall(GameInfo gameInfo)
        {
            // Blocks on the package info; no info, or an empty full download address, gives false.
            return gameInfo.UpdateInfo != null
                   && !string.IsNullOrEmpty(_updateInfoChecker.GetInstallPackageInfoAsync(gameInfo.UpdateInfo).GetAwaiter().GetResult()?.FullDownloadUrl);
        }

        /// <summary>
        /// The signed address of the game's update, from the signed-in user's platform session; a refusal carries
        /// the platform's error.
        /// </summary>
        public async Task<SignedUrlResult> GetUpdateSignedUrlAsync(GameInfo gameInfo)
        {
            try
            {
                // Only GateException is caught; any other exception reaches the caller.
                return new SignedUrlResult(await _appServiceContainer.GameService.GetUpdateSignedUrlAsync(gameInfo).ConfigureAwait(false));
            }
            catch (GateException e)
            {
                _logHandler.WriteError($"[{nameof(GetUpdateSignedUrlAsync)}] {e.Message}");
                // The code is parsed ignoring case; a null or unknown code leaves errorCode at its
                // default value, and the message may be null.
                Enum.TryParse(e.ErrorContext?.Code, true, out SignedUrlErrorCode errorCode);
                return new SignedUrlResult(errorCode, e.ErrorContext?.Message);
            }
        }

        /// <summary>
        /// Each build that is updating is paused through the update center's requests, in their order.
        /// </summary>
        public void StopAllDownload()
        {
            // Only builds whose context is Updating are paused; installing or checking builds are
            // left alone.
            foreach (var context in _lazyProgressContextManager.Value.GetAll().Where(x => x.GameServiceStatus == GameServiceStatus.Updating))
            {
                // The pause tasks are discarded, not awaited: the method returns before they
                // finish, and their faults are not observed here.
                _ = _lazyUpdateCenterTaskHandler.Value.PauseAsync(context.GameInfo);
            }
        }
    }
}
