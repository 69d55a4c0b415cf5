/*
 * The exception for a failed game uninstall. It keeps the game and the cause, and the cause is
 * also its inner exception.
 */
using System;
using Formula.Data.Game;

namespace ZalvoMex.Exceptions
{
    public class GameUninstallException : Exception
    {
        private readonly GameInfo _gameInfo;

        private readonly Exception _error;

        /// <summary>
        /// The message shows blanks for a null game or error instead of throwing.
        /// </summary>
        public GameUninstallException(GameInfo gameInfo, Exception error)
            : base($"The uninstall of {gameInfo?.GameId} failed: {error?.Message}", error)
        {
            _gameInfo = gameInfo;
            _error = error;
        }

        public GameInfo GameInfo => _gameInfo;

        public Exception Error => _error;
    }
}
