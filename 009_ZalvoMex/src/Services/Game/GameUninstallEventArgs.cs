using ZalvoMex.Exceptions;

namespace ZalvoMex.Services.Game
{
    /// <summary>
    /// Uninstall status with the exception, set on error.
    /// </summary>
    public class GameUninstallEventArgs
    {
        private GameUninstallStatus _gameUninstallStatus;
        private GameUninstallException _exception;
    }
}
