/*
 * Declares three purchase queries: whether one game is bought, package info for an app group code,
 * and configs for every purchased game.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using Formula.Data.Game;
using Formula.Services.Platform.Data;

namespace ZalvoMex.Services
{
    public interface IGamePurchaseService
    {
        Task<bool> GetIsPurchaseAsync(string gameId);

        Task<UserGamePackageInfo> GetGamePackageInfoAsync(string appGroupCode);

        Task<IEnumerable<IGameConfig>> GetPurchaseGameConfigsAsync();
    }
}
