/*
 * Uninstalls a game, given either its whole group or a single game.
 */
using System.Threading.Tasks;
using Formula.Data.Game;

namespace ZalvoMex.Services.Game
{
    public interface IGameUninstallController
    {
        Task UninstallEosGameAsync(GameGroupInfo gameGroupInfo);

        Task UninstallEosGameAsync(GameInfo gameInfo);
    }
}
