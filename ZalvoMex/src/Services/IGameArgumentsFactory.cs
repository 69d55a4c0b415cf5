/*
 * Asynchronously builds a game's argument info from the game, its user, an auth token, a store
 * exchange token and an updated level.
 */
using Formula.Data.Game;
using ZalvoMex.Models;
using ZalvoMex.Models.GameUsers;
using System.Threading.Tasks;

namespace ZalvoMex.Services
{
    public interface IGameArgumentsFactory
    {
        Task<GameArgumentsInfo> CreateAsync(GameInfo gameInfo, GameUser gameUser, string authToken, string storeExchangeToken, int updatedLevel);
    }
}
