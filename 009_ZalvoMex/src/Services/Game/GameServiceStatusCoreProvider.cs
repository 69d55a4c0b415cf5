using Formula.Data.Common.Game;
using Formula.Data.GameServices;
using ZalvoMex.Handlers;
using ZalvoMex.Models.GameUsers;
using ZalvoMex.Services.UpdateCenter;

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
    }
}
