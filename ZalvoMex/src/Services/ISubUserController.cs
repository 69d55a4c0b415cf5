using Formula.Data.Game;
using ZalvoMex.Models;
using ZalvoMex.Models.GameUsers;
using ZalvoMex.Services.SignIn;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace ZalvoMex.Services
{
    /// <summary>
    /// Populates sub-user infos asynchronously, links a sub user to a game user, registers events
    /// for a game and clears state.
    /// </summary>
    public interface ISubUserController
    {
        Task<IEnumerable<UserInfo>> PopulateAsync();

        void SetGameUserInfo(SubUser subUser, GameUser gameUser);

        void Clear();

        void RegisterEvent(GameInfo gameInfo);
    }
}
