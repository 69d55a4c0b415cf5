/*
 * Options for installing a game, fixed by the constructor: the game, install path, install type,
 * start-only flag, download speed limit and installer choice. Only the game and its install path
 * are read back through properties.
 */
using Formula.Data.Game;
using ZalvoMex.Managers;

namespace ZalvoMex.Models {
    public class GameInstallationOptions {
        private readonly GameInfo _gameInfo;
        private readonly string _installedPath;
        private readonly string _publicClientInstallType;
        private readonly bool _onlyStart;
        private readonly long _downloadSpeedLimit;
        private readonly bool _isNewInstaller;

        /// <summary>
        /// Values are stored as given, with no checks.
        /// </summary>
        public GameInstallationOptions(GameInfo gameInfo, string installedPath, string publicClientInstallType, bool onlyStart, long downloadSpeedLimit, bool isNewInstaller)
        {
            _gameInfo = gameInfo;
            _installedPath = installedPath;
            _publicClientInstallType = publicClientInstallType;
            _onlyStart = onlyStart;
            _downloadSpeedLimit = downloadSpeedLimit;
            _isNewInstaller = isNewInstaller;
        }

        public GameInfo GameInfo => _gameInfo;

        public string InstalledPath => _installedPath;
    }
}
