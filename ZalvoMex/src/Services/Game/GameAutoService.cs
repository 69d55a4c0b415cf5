/*
 * Runs the launcher's automatic game jobs through the play manager, each marked as AutoUpdate: an
 * update of a build when the play manager says it needs one, and installs of the reserved builds.
 * The play manager is Lazy and is resolved at the first job.
 */
using Formula.Data.Game;
using Formula.Services.Log.Handlers;
using ZalvoMex.Services.Install;
using System;
using System.Threading.Tasks;
using ZalvoMex.Managers;
using ZalvoMex.Models;

namespace ZalvoMex.Services.Game
{
    public class GameAutoService
    {
        private readonly IGameUpdatableService _gameUpdatableService;
        private readonly Lazy<IGamePlayManager> _lazyGamePlayManager;
        private readonly ILogHandler _logHandler;
        private readonly IReservedInstallationService _reservedInstallationService;
        private readonly IGameInfoManager _gameInfoManager;
        private readonly IGameUserContext _gameUserContext;

        public GameAutoService(IGameUpdatableService gameUpdatableService, Lazy<IGamePlayManager> lazyGamePlayManager, ILogHandler logHandler,
                               IReservedInstallationService reservedInstallationService, IGameInfoManager gameInfoManager, IGameUserContext gameUserContext)
        {
            _gameUpdatableService = gameUpdatableService;
            _lazyGamePlayManager = lazyGamePlayManager;
            _logHandler = logHandler;
            _reservedInstallationService = reservedInstallationService;
            _gameInfoManager = gameInfoManager;
            _gameUserContext = gameUserContext;
        }

        /// <summary>
        /// Updates the build for its main user when it needs an update.
        /// </summary>
        public async Task AutoUpdateAsync(GameInfo gameInfo)
        {
            // A build that needs no update is left alone, and nothing is logged.
            if (!await _lazyGamePlayManager.Value.NeedsUpdateAsync(gameInfo))
            {
                return;
            }

            _logHandler.Debug($"[GameAutoService] auto update of {gameInfo.GameId}");
            // The build's main game user gives the user id; when there is no such user, null is
            // passed on.
            await _lazyGamePlayManager.Value.StartUpdateAsync(_gameUserContext.GetMainGameUser(gameInfo.BuildId)?.UserId, gameInfo, UpdateRequestType.AutoUpdate);
        }

        /// <summary>
        /// Every build the main user reserved and has not installed yet is installed, into the
        /// folder its update info names.
        /// </summary>
        public async Task InstallReservedGamesAsync()
        {
            // Installs run one after another, each awaited before the next; an exception from one
            // stops the rest and reaches the caller.
            foreach (var gameInfo in await _reservedInstallationService.GetReservedInstallationGameIdsAsync())
            {
                _logHandler.Debug($"[GameAutoService] reserved install of {gameInfo.GameId}");
                await _lazyGamePlayManager.Value.StartInstallAsync(gameInfo, UpdateRequestType.AutoUpdate);
            }
        }
    }
}
