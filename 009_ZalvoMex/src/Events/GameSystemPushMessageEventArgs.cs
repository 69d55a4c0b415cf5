using Formula.Data.Game;

namespace ZalvoMex.Events
{
    public class GameSystemPushMessageEventArgs : SystemPushMessageEventArgs
    {
        private GameInfo _gameInfo;
    }
}
