/*
 * Gives a game's service status and whether the game is under maintenance, plus a nullable status
 * for when pre-installation is closed.
 */
using System.Threading.Tasks;
using Formula.Data.Game;
using Formula.Data.GameServices;
using ZalvoMex.Models;

namespace ZalvoMex.Services.Game
{
    public interface IGameServiceStatusCoreProvider
    {
        Task<Formula.Data.GameServices.GameServiceStatus> GetAsync(GameInfo gameInfo);

        Task<bool> IsMaintenanceAsync(GameInfo gameInfo);

        Formula.Data.GameServices.GameServiceStatus? GetPreInstallationClosedStatus(GameInfo gameInfo);
    }
}
