/*
 * A message that holds the game info to navigate to, null by default.
 */
using Formula.Data.Game;

namespace ZalvoMex.Messages
{
    public class NavigateGameMenuMessage
    {
        private readonly GameInfo _gameInfo = null;
    }
}
