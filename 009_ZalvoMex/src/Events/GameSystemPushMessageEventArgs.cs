using Formula.Data.Game;

namespace ZalvoMex.Events
{
    public class GameSystemPushMessageEventArgs : SystemPushMessageEventArgs
    {
        private GameInfo _gameInfo;

        public GameSystemPushMessageEventArgs(GameInfo gameInfo, string title, string message, string url = null)
            : base(title, message, url)
        {
            _gameInfo = gameInfo;
        }

        public GameInfo GameInfo => _gameInfo;
    }
}
