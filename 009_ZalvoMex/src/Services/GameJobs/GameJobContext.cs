using Formula.Data.Game;
using ZalvoMex.Models;

namespace ZalvoMex.Services.GameJobs
{
    /// <summary>
    /// Base context of every game job: the game and its update mode.
    /// </summary>
    public class GameJobContext
    {
        private readonly GameInfo _gameInfo;
        private readonly UpdateMode _updateMode;
    }
}
