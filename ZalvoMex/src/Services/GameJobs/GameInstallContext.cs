/*
 * Update context for a fresh install: it adds the caller's installation options and fixes the base
 * to silent download-install mode with the install-update request type.
 */
using ZalvoMex.Models;

namespace ZalvoMex.Services.GameJobs
{
    public class GameInstallContext : GameUpdateContext
    {
        private readonly GameInstallationOptions _gameInstallationOptions;

        /// <summary>
        /// An install is a silent download of the whole game.
        /// </summary>
        public GameInstallContext(Formula.Data.Game.GameInfo gameInfo, GameInstallationOptions gameInstallationOptions)
            : base(gameInfo, UpdateMode.SilentDownloadInstall, UpdateRequestType.InstallUpdate)
        {
            _gameInstallationOptions = gameInstallationOptions;
        }

        /// <summary>
        /// Read-only; set once at construction.
        /// </summary>
        public GameInstallationOptions GameInstallationOptions => _gameInstallationOptions;
    }
}
