/*
 * An uninstall result. The parameterless form leaves the exception unset, while the other also
 * stores the given exception in the base result's Exception.
 */
using ZalvoMex.Exceptions;

namespace ZalvoMex.Services.GameJobs
{
    public class GameUninstallResult : GameStateResult
    {
        private readonly GameUninstallException _gameUninstallException;

        public GameUninstallResult()
        {
        }

        public GameUninstallResult(GameUninstallException gameUninstallException)
        {
            _gameUninstallException = gameUninstallException;
            Exception = gameUninstallException;
        }
    }
}
