/*
 * Contract for install reservations: checking, making and listing them, and marking a reserved
 * install as done, each by game info.
 */
using Formula.Data.Game;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace ZalvoMex.Services.Install
{
    public interface IReservedInstallationService
    {
        Task<bool> IsReservedOrInstalledAsync(GameInfo gameInfo);
        Task<bool> ReserveAsync(GameInfo gameInfo);
        Task<IEnumerable<GameInfo>> GetReservedInstallationGameIdsAsync(GameGroupInfo gameGroupInfo = null);
        Task SetReservedInstallationCompletedAsync(GameInfo gameInfo);
    }
}
