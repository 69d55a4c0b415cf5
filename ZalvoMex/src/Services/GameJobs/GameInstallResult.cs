/*
 * Job result of an install, carrying the installation options when it is built with them.
 */
using ZalvoMex.Models;

namespace ZalvoMex.Services.GameJobs
{
    public class GameInstallResult : GameStateResult
    {
        private readonly GameInstallationOptions _gameInstallationOptions;

        /// <summary>
        /// Leaves the options null.
        /// </summary>
        public GameInstallResult()
        {
        }

        public GameInstallResult(GameInstallationOptions gameInstallationOptions)
        {
            _gameInstallationOptions = gameInstallationOptions;
        }

        public GameInstallationOptions GameInstallationOptions => _gameInstallationOptions;
    }
}
