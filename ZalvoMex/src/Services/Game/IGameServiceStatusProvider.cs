/*
 * Computes a game's status info, optionally for one user and with working, playing or a given
 * checking status ignored, and reports maintenance.
 */
using System.Threading.Tasks;
using Formula.Data.Game;
using Formula.Data.GameServices;
using ZalvoMex.Models;
using ZalvoMex.Models.GameUsers;

namespace ZalvoMex.Services.Game
{
    public interface IGameServiceStatusProvider
    {
        Task<GameServiceStatusInfo> GetStatusInfoAsync(GameInfo gameInfo,
            GameUser gameUser = null,
            bool ignoreWorkingStatus = false,
            bool ignorePlayingStatus = false,
            Formula.Data.GameServices.GameServiceStatus? ignoreCheckingStatus = null);

        /// <summary>
        /// Synchronous: takes a user's status on a level update and returns the status to use.
        /// </summary>
        Formula.Data.GameServices.GameServiceStatus GetStatusOnLevelUpdate(GameInfo gameInfo,
            GameUser gameUser,
            Formula.Data.GameServices.GameServiceStatus gameServiceStatus);

        /// <summary>
        /// Synchronous, and takes no user, unlike GetStatusInfoAsync.
        /// </summary>
        GameServiceStatusInfo GetContextStatusInfo(GameInfo gameInfo);

        Task<bool> IsMaintenanceAsync(GameInfo gameInfo);
    }
}
