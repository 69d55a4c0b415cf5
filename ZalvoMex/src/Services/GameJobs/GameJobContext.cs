/*
 * Immutable pair of a game's info and the update mode a job runs in; the contexts that
 * GameJobBuilderFactory builds with derive from it.
 */
using Formula.Data.Game;
using ZalvoMex.Models;

namespace ZalvoMex.Services.GameJobs
{
    public class GameJobContext
    {
        private readonly GameInfo _gameInfo;
        private readonly UpdateMode _updateMode;

        public GameJobContext(GameInfo gameInfo, UpdateMode updateMode)
        {
            _gameInfo = gameInfo;
            _updateMode = updateMode;
        }

        public GameInfo GameInfo => _gameInfo;

        public UpdateMode UpdateMode => _updateMode;
    }
}
