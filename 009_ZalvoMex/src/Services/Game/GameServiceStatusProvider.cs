using Formula.Core.Handlers;
using Formula.Data.Game;
using Formula.Data.GameServices;
using ZalvoMex.Handlers;
using ZalvoMex.Models.GameUsers;
using System.Reactive.Disposables;
using System.Reactive.Linq;
using ZalvoMex.Services.Presenters;
using ZalvoMex.Services.UpdateCenter;
using ZalvoMex.Services.Install;
using ZalvoMex.Services.Notifications;
using ZalvoMex.UI.Models;

namespace ZalvoMex.Services.Game
{
    /// <summary>
    /// Builds the shown status by adding user, progress and reserved install state to the core
    /// status.
    /// </summary>
    public class GameServiceStatusProvider : GameServiceStatusProviderBase, IGameServiceStatusProvider
    {
        private readonly IGameDataService _gameDataService;
        private readonly IGamePlayValidator _gamePlayValidator;
        private readonly IGameServiceStatusCoreProvider _gameServiceStatusCoreProvider;
        private readonly IGameUserContext _gameUserContext;
        private readonly IProgressContextManager _progressContextManager;
        private readonly IReservedInstallationService _reservedInstallationService;
        private readonly SelfUpdateContext _selfUpdateContext;
    }
}
