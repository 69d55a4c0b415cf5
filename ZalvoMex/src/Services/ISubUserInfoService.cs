using Formula.Data.Game;
using ZalvoMex.Models;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace ZalvoMex.Services
{
    /// <summary>
    /// Extends the user info contract with asynchronous add, list and delete of game user infos,
    /// and a synchronous toggle of a game registered to a user.
    /// </summary>
    public interface ISubUserInfoService : IUserInfoService
    {
        Task AddOrUpdateGameUserInfoAsync(GameUserInfo gameUserInfo);

        Task<IEnumerable<GameUserInfo>> GetGameUserInfosAsync();

        Task DeleteGameUserInfoAsync(GameUserInfo gameUserInfo);

        void UpdateRegisteredGame(UserInfo userInfo, GameInfo gameInfo, bool isEnabled);
    }
}
