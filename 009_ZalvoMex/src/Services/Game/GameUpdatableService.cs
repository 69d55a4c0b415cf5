using Formula.Core;
using Formula.Data.Game;
using Formula.Data.GameServices;
using Formula.Data.Models;
using Formula.Services.Log.Handlers;
using ZalvoMex.Services.Presenters;

namespace ZalvoMex.Services.Game
{
    /// <summary>
    /// Decides whether installed games can be updated.
    /// </summary>
    public class GameUpdatableService : IGameUpdatableService
    {
        private readonly IMyGameService _myGameService;
        private readonly IGameInfoManager _gameInfoManager;
        private readonly IGamePlayManager _gamePlayManager;
        private readonly ILogHandler _logHandler;
        private readonly IProgressContextManager _progressContextManager;
    }
}
