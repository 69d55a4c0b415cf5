/*
 * Event data that carries one game user, set once in the constructor.
 */
using System;
using ZalvoMex.Models.GameUsers;

namespace ZalvoMex.Events
{
    public class GameUserEventArgs : EventArgs
    {
        private readonly GameUser _gameUser;

        public GameUserEventArgs(GameUser gameUser)
        {
            _gameUser = gameUser;
        }

        public GameUser GameUser => _gameUser;
    }
}
