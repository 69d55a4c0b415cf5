using System.Threading.Tasks;
using ZalvoMex.Handlers;
using ZalvoMex.Models;
using ZalvoMex.Models.UpdateRanking;
using ZalvoMex.Services.Game;
using ZalvoMex.Services.Install;
using ZalvoMex.Services.Scan.Left.Base.Models;
using ZalvoMex.Services.UpdateSystem;
using ZalvoMex.Services.UpdateSystem.Models;

namespace ZalvoMex.Services.GameJobs
{
    /// <summary>
    /// Base for installers that download a game. Subclasses supply how installation starts and how
    /// it is cancelled. _lock guards the installer's state changes.
    /// </summary>
    public abstract class GameDownloadInstallerBase : GameProcessorBase<GameInstallContext, GameStateProgress, GameInstallResult>
    {
        private readonly IGameInfoService _gameInfoService;
        private readonly GameRegistryHandler _gameRegistryHandler;
        private readonly object _lock;
        private readonly IReservedInstallationService _reservedInstallationService;
        private readonly GameSettingHandler _gameSettingHandler;

        /// <summary>
        /// The last status reported by this installer.
        /// </summary>
        private Formula.Data.GameServices.GameServiceStatus _currentInstallStatus;

        private IGameChecker _gameChecker;
        private GameInstallationOptions _gameInstallationOptions;

        protected abstract Task StartInstallAsync();
        protected abstract Task CancelInstallAsync();
    }
}
