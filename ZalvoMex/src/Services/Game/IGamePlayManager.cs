/*
 * Contract of the entry point for a build's game jobs and status: starting, pausing and cancelling
 * install, update, file check and uninstall, running the game, and recomputing the service status
 * with or without the working and playing statuses.
 */
using Formula.Data.Game;
using Formula.Data.GameServices;
using ZalvoMex.Models;
using ZalvoMex.Models.GameUsers;
using System.Threading.Tasks;

namespace ZalvoMex.Services.Game
{
    public interface IGamePlayManager
    {
        Task StartCheckFilesAsync(string userId, GameInfo gameInfo, UpdateRequestType updateRequestType);
        Task StartInstallAsync(GameInfo gameInfo, UpdateRequestType updateRequestType, GameInstallationOptions gameInstallationOptions = null);
        Task StartReinstallAsync(GameInfo gameInfo);
        Task StartUninstallAsync(GameInfo gameInfo);
        /// <summary>
        /// The start call that reports success; GameAutoService passes the main game user's id,
        /// which may be null.
        /// </summary>
        Task<bool> StartUpdateAsync(string userId, GameInfo gameInfo, UpdateRequestType updateRequestType, bool ignoreWorkingStatus = false, bool autoRun = false, bool reinstall = false);
        Task CancelAsync(GameInfo gameInfo);
        Task CancelAllPendingAsync();
        Task PauseUpdateAsync(GameInfo gameInfo);
        Task ResumeUpdateAsync(GameInfo gameInfo);
        Task OccurUpdateErrorAsync(GameInfo gameInfo);
        /// <summary>
        /// ignoreRunningProcess launches even when the game is already running. False when the
        /// game was not run.
        /// </summary>
        Task<bool> RunGameAsync(string userId, GameInfo gameInfo, bool isRemote = false, bool ignoreRunningProcess = false);
        Task<bool> NeedsUpdateAsync(GameInfo gameInfo);
        Task UpdateGameServiceStatusAsync(GameInfo gameInfo, GameUser gameUser = null, System.Func<bool> predicate = null);
        /// <summary>
        /// GameContentsController calls this after storing the build's playing status.
        /// </summary>
        Task UpdateGameServiceStatusWithIgnoreWorkingAsync(GameInfo gameInfo, GameUser gameUser = null);
        Task UpdateGameServiceStatusWithIgnorePlayingAsync(GameInfo gameInfo, GameUser gameUser = null);
        Task UpdateGameUpdatableStatusAsync(GameInfo gameInfo);
        Task<GameServiceStatus> GetOrUpdateGameCheckableStatusAsync(GameInfo gameInfo);
        Task StartAsync();
        Task StopAsync();
        Task<bool> UninstallGameAsync(GameInfo gameInfo, bool reinstall = false);
    }
}
