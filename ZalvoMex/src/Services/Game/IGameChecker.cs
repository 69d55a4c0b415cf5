using Formula.Data.Game;
using Formula.Updaters.Data;
using ZalvoMex.Models;
using ZalvoMex.Models.GameUsers;
using System;
using System.Threading.Tasks;

namespace ZalvoMex.Services.Game
{
    /// <summary>
    /// Queries on installation, play state and versions.
    /// </summary>
    public interface IGameChecker
    {
        Task<bool> CheckPlayingAsync(GameInfo gameInfo);
        GamePlayingStatus GetGamePlayingStatus(GameInfo gameInfo);
        Task<GamePlayingStatus> GetPlayingStatusAsync(GameInfo gameInfo);
        Task<bool> CheckAnyPlayingAsync();
        Task<bool> NeedsUpdateAsync(GameInfo gameInfo);
        /// <summary>
        /// Local and latest global versions; comparing them tells whether an update is needed.
        /// </summary>
        Task<int> GetLocalGlobalVersionAsync(UpdateInfo updateInfo);
        /// <summary>
        /// writeConnectionFailedLog logs failed connections; off by default.
        /// </summary>
        Task<int> GetLatestGlobalVersionAsync(UpdateInfo updateInfo, bool writeConnectionFailedLog = false);
        int GetLatestGlobalVersion(CompanyServiceInfo companyServiceInfo);
        /// <summary>
        /// Synchronous local check of installation.
        /// </summary>
        bool CheckInstallation(GameInfo gameInfo);
        bool CheckUninstalling(GameInfo gameInfo);
        bool IsSupportSilentUninstall(GameInfo gameInfo);
        bool IsDownloadInstall(GameInfo gameInfo);
        Task<SignedUrlResult> GetUpdateSignedUrlAsync(GameInfo gameInfo);
        /// <summary>
        /// Raised when a game's status changes (the update center's commands ask again).
        /// </summary>
        event EventHandler<EventArgs> GameStatusChanged;
        /// <summary>
        /// Pauses every game download in progress (the update center's pause all).
        /// </summary>
        void StopAllDownload();
    }
}
