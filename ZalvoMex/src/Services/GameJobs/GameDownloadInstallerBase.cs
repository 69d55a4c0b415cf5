/*
 * Runs the shared part of a download install. Under the lock it records the context's options and
 * the Installing status. It then points the game's target directory at the install path, creates
 * that folder, reports Preparing, and hands off to the subclass's StartInstallAsync, with
 * cancellation wired to CancelInstallAsync. After a normal return it marks the game's first run,
 * completes any reservation, and returns a successful result that carries the same options.
 */
using System.IO;
using System.Threading;
using Formula.Services.Log.Handlers;
using System.Threading.Tasks;
using ZalvoMex.Handlers;
using ZalvoMex.Models;
using ZalvoMex.Services.Game;
using ZalvoMex.Services.Install;
using ZalvoMex.Services.UpdateSystem;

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

        protected GameDownloadInstallerBase(IGameInfoService gameInfoService, GameRegistryHandler gameRegistryHandler, IReservedInstallationService reservedInstallationService,
            GameSettingHandler gameSettingHandler, ILogHandler logHandler)
            : base(logHandler)
        {
            _gameInfoService = gameInfoService;
            _gameRegistryHandler = gameRegistryHandler;
            _reservedInstallationService = reservedInstallationService;
            _gameSettingHandler = gameSettingHandler;
            _lock = new object();
        }

        protected GameInstallationOptions GameInstallationOptions
        {
            get
            {
                lock (_lock)
                {
                    return _gameInstallationOptions;
                }
            }
        }

        protected abstract Task StartInstallAsync();
        protected abstract Task CancelInstallAsync();

        /// <summary>
        /// Installs into the folder the options give; the game's first run is marked and a
        /// reservation of the game is done with.
        /// </summary>
        protected override async Task<GameInstallResult> ProcessGameAsync(GameInstallContext context, CancellationToken cancellationToken)
        {
            lock (_lock)
            {
                // Assigned before StartInstallAsync runs, because subclasses read the options
                // through the locked GameInstallationOptions property.
                _gameInstallationOptions = context.GameInstallationOptions;
                _currentInstallStatus = Formula.Data.GameServices.GameServiceStatus.Installing;
            }

            // Writes the install path into the game's UpdateInfo, so later work on the same
            // GameInfo uses this folder as its target.
            context.GameInfo.UpdateInfo.TargetDirectory = _gameInstallationOptions.InstalledPath;
            // CreateDirectory does nothing when the folder already exists, so installing into an
            // existing folder does not fail here.
            Directory.CreateDirectory(_gameInstallationOptions.InstalledPath);
            ReportProgress(new GameStateProgress(GameProgressStatus.Preparing, _currentInstallStatus, UpdateProgressType.Default));
            // The registration lasts only while StartInstallAsync runs. A cancel after it returns
            // does not call CancelInstallAsync, but the check below still catches it.
            using (cancellationToken.Register(() => CancelInstallAsync()))
            {
                await StartInstallAsync().ConfigureAwait(false);
            }

            // A cancel throws here, before the first-run flag and the reservation are written, so
            // a cancelled install leaves both untouched.
            cancellationToken.ThrowIfCancellationRequested();
            _gameRegistryHandler.SetIsFirstRun(context.GameInfo, true);
            await _reservedInstallationService.SetReservedInstallationCompletedAsync(context.GameInfo).ConfigureAwait(false);

            return new GameInstallResult(_gameInstallationOptions) { IsSuccess = true };
        }
    }
}
