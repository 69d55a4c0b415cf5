/*
 * Push-message data for a game: the game's id becomes the base title, so gameInfo must not be
 * null.
 */
using Formula.Data.Game;

namespace ZalvoMex.Events
{
    public class GameSystemPushMessageEventArgs : SystemPushMessageEventArgs
    {
        private GameInfo _gameInfo;

        public GameSystemPushMessageEventArgs(GameInfo gameInfo, string message) : base(gameInfo.GameId, message)
        {
            _gameInfo = gameInfo;
        }
    }
}
