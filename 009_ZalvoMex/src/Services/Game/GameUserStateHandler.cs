using Formula.Data.Game;
using ZalvoMex.Models;
using ZalvoMex.Models.GameUsers;

namespace ZalvoMex.Services.Game
{
    /// <summary>
    /// Reports game state for the selected game user.
    /// </summary>
    public class GameUserStateHandler : IGameUserStateHandler
    {
        private readonly IGameUserContext _gameUserContext;
    }
}
