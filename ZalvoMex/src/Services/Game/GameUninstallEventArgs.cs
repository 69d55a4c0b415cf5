/*
 * Carries one status change of an uninstall, with the exception that made it fail.
 */
using ZalvoMex.Exceptions;

namespace ZalvoMex.Services.Game
{
    /// <summary>
    /// Uninstall status with the exception, set on error.
    /// </summary>
    public class GameUninstallEventArgs
    {
        private GameUninstallStatus _gameUninstallStatus;
        /// <summary>
        /// Set only with the Error status, which is the only status GameUninstallService raises
        /// with an exception.
        /// </summary>
        private GameUninstallException _exception;

        public GameUninstallEventArgs(GameUninstallStatus gameUninstallStatus, GameUninstallException exception = null)
        {
            _gameUninstallStatus = gameUninstallStatus;
            _exception = exception;
        }

        public GameUninstallStatus GameUninstallStatus => _gameUninstallStatus;

        public GameUninstallException Exception => _exception;
    }
}
