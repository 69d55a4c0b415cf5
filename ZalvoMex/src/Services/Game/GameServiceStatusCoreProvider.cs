using Formula.Data.GameServices;
using ZalvoMex.Handlers;
using ZalvoMex.Models.GameUsers;
using ZalvoMex.Services.UpdateCenter;
using System;
using System.Threading.Tasks;
using Formula.Data.Game;
using Formula.Services.Log.Handlers;

namespace ZalvoMex.Services.Game
{
    /// <summary>
    /// Works out a game's service status from install, maintenance, validation and self-update
    /// state.
    /// </summary>
    public class GameServiceStatusCoreProvider : GameServiceStatusProviderBase, IGameServiceStatusCoreProvider
    {
        private readonly IGameChecker _gameChecker;
        private readonly IGameInfoService _gameInfoService;
        private readonly IGamePlayValidator _gamePlayValidator;
        private readonly IMaintenanceHandler _maintenanceHandler;
        /// <summary>
        /// A running self-update affects the status given for every game.
        /// </summary>
        private readonly SelfUpdateContext _selfUpdateContext;

        public GameServiceStatusCoreProvider(IGameChecker gameChecker, IGameInfoService gameInfoService, IGamePlayValidator gamePlayValidator, IMaintenanceHandler maintenanceHandler,
            SelfUpdateContext selfUpdateContext, Lazy<ILogHandler> logHandler)
            : base(logHandler)
        {
            _gameChecker = gameChecker;
            _gameInfoService = gameInfoService;
            _gamePlayValidator = gamePlayValidator;
            _maintenanceHandler = maintenanceHandler;
            _selfUpdateContext = selfUpdateContext;
        }

        /// <summary>
        /// An uninstall under way wins over the install; the game's install info is read again (a
        /// game removed since is no longer installed); a game not installed may be closed before its install.
        /// </summary>
        public Task<GameServiceStatus> GetAsync(GameInfo gameInfo)
        {
            if (_gameChecker.CheckUninstalling(gameInfo))
            {
                return Task.FromResult(GameServiceStatus.Uninstalling);
            }

            _gameInfoService.SetGameInstallInfo(gameInfo);
            if (!gameInfo.EmConfigInfo.IsInstalled)
            {
                return Task.FromResult(GetPreInstallationClosedStatus(gameInfo) ?? GameServiceStatus.NotInstalled);
            }

            return Task.FromResult(GameServiceStatus.Installed);
        }

        /// <summary>
        /// A maintenance holds for everyone but the roles that may enter it.
        /// </summary>
        public async Task<bool> IsMaintenanceAsync(GameInfo gameInfo)
        {
            return await _maintenanceHandler.IsMaintenanceAsync(gameInfo).ConfigureAwait(false)
                   && !await _gamePlayValidator.HasGameMaintenanceRolesAsync(gameInfo).ConfigureAwait(false);
        }

        /// <summary>
        /// A game out of service can't be installed: it stays not installed.
        /// </summary>
        public GameServiceStatus? GetPreInstallationClosedStatus(GameInfo gameInfo)
        {
            return gameInfo.IsInService ? (GameServiceStatus?)null : GameServiceStatus.NotInstalled;
        }
    }
}
