using Formula.Data.Game;
using Formula.Services.Log.Handlers;
using ZalvoMex.Services.Install;
using System;

namespace ZalvoMex.Services.Game
{
    /// <summary>
    /// Handles automatic update and reserved installation for games.
    /// </summary>
    public class GameAutoService
    {
        private readonly IGameUpdatableService _gameUpdatableService;
        /// <summary>
        /// Lazy so this service and the play manager can depend on each other without a
        /// construction cycle.
        /// </summary>
        private readonly Lazy<IGamePlayManager> _lazyGamePlayManager;
        private readonly ILogHandler _logHandler;
        private readonly IReservedInstallationService _reservedInstallationService;
        private readonly IGameInfoManager _gameInfoManager;
        private readonly IGameUserContext _gameUserContext;
    }
}
