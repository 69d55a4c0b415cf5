/*
 * Central contract for reading and changing a game's service status. It checks whether a game may
 * be uninstalled or updated, reads current or computed status info, and writes common, playing and
 * progress status. Several setters take a job result or state and return the status info that
 * follows, which links job outcomes to status. The Try-style methods return whether the change or
 * start took place.
 */
using System;
using System.Threading.Tasks;
using Formula.Data.Game;
using Formula.Data.GameServices;
using ZalvoMex.Models;
using ZalvoMex.Models.GameUsers;
using ZalvoMex.Services.GameJobs;

namespace ZalvoMex.Services.Game
{
    public interface IGameStatusManager
    {
        bool CanUninstallGame(GameInfo gameInfo);
        /// <summary>
        /// Defaults to a normal update request with working status taken into account.
        /// </summary>
        bool CanUpdateGame(GameInfo gameInfo, UpdateRequestType updateRequestType = UpdateRequestType.Normal, bool ignoreWorkingStatus = false);

        Task<GameServiceStatusInfo> GetCurrentStatusInfoAsync(GameInfo gameInfo);

        Task<GameServiceStatusInfo> GetStatusInfoAsync(GameInfo gameInfo,
            GameUser gameUser = null,
            bool ignoreWorkingStatus = false,
            bool ignorePlayingStatus = false,
            GameServiceStatus? ignoreCheckingStatus = null);

        /// <summary>
        /// Takes GetStatusInfoAsync's options plus updateContext, false by default, and an optional
        /// predicate; it returns no status.
        /// </summary>
        Task UpdateStatusAsync(GameInfo gameInfo,
            GameUser gameUser = null,
            bool ignoreWorkingStatus = false,
            bool ignorePlayingStatus = false,
            GameServiceStatus? ignoreCheckingStatus = null,
            bool updateContext = false,
            Func<bool> predicate = null);

        Task UpdateUpdatableStatusAsync(GameInfo gameInfo);
        Task<GameServiceStatus> UpdateCheckableStatusAsync(GameInfo gameInfo);
        Task SetGameCommonStatusAsync(GameInfo gameInfo, GameServiceStatus gameServiceStatus);
        /// <summary>
        /// Takes the status expected now and the status to set; the bool reports the outcome.
        /// </summary>
        Task<bool> TrySetGameCommonStatusAsync(GameInfo gameInfo, GameServiceStatus expectedStatus, GameServiceStatus gameServiceStatus);
        Task<bool> TryBeginUpdateAsync(GameInfo gameInfo, UpdateRequestType updateRequestType, GameServiceStatus gameServiceStatus, bool ignoreWorkingStatus = false);
        Task SetGamePlayingStatusAsync(GameInfo gameInfo, GameUser gameUser, GameServiceStatus gameServiceStatus);
        Task SetProgressAsync(GameJobProgress progress);
        Task<GameServiceStatusInfo> SetInstallCompletedStateAsync(GameJobResult result);


        Task<GameServiceStatusInfo> SetUpdateCompletedStateAsync(GameJobResult result,
            bool ignoreUninstall = false,
            bool setIsRunningProcess = false);

        Task<GameServiceStatusInfo> SetChangedStateAsync(GameJobState state);
        Task<GameServiceStatusInfo> SetErrorStateAsync(GameJobResult result);
        Task SetRunGameStateAsync(GameJobResult result);
    }
}
