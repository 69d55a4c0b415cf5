using Formula.Data.Game;
using Formula.Services.Log.Handlers;
using ZalvoMex.Managers;
using ZalvoMex.Network;
using ZalvoMex.PolicyValidator;

namespace ZalvoMex.Services.Game
{
    /// <summary>
    /// Handles game user character data.
    /// </summary>
    public class GameUserCharacterHandler : IGameUserCharacterHandler
    {
        private readonly IGameInfoManager _gameInfoManager;
        private readonly ILogHandler _logHandler;
    }
}
