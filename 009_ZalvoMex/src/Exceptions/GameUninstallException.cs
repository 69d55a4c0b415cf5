using System;
using Formula.Data.Game;

namespace ZalvoMex.Exceptions
{
    public class GameUninstallException : Exception
    {
        private readonly GameInfo _gameInfo;

        private readonly Exception _error;
    }
}
