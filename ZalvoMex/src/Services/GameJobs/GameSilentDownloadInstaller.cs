/*
 * Installs a game's prerequisites as its install step. StartInstallAsync adds the game to the
 * update center with Installing status and creates a cancellation source. It downloads the needed
 * installers, runs them while reporting count out of total as progress, records them as installed
 * when none failed, and creates the uninstall registry entry. CancelInstallAsync cancels that
 * source and tells the package provider to start no further package. Dispose marks the object as
 * disposed so a later cancel does not touch the disposed source; both take _ctsLock.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using Formula.Services.Log.Handlers;
using Formula.Core.Extensions;
using Formula.Data.GameServices;
using Formula.Services.Log.Models;
using Formula.Services.Log.Models.Logis.Params;
using Formula.Updaters.Data;
using ZalvoMex.Exceptions;
using ZalvoMex.Handlers;
using ZalvoMex.Managers;
using ZalvoMex.Models;
using ZalvoMex.Models.Install;
using ZalvoMex.Services.Dialog;
using ZalvoMex.Services.Game;
using ZalvoMex.Services.Install;
using ZalvoMex.Services.SelfUpdate;
using ZalvoMex.Services.UpdateCenter;

namespace ZalvoMex.Services.GameJobs
{

    /// <summary>
    /// Silent download installer that also handles prerequisite packages. _ctsLock guards _cts so
    /// cancel and dispose do not race.
    /// </summary>
    public class GameSilentDownloadInstaller : GameDownloadInstallerBase, IDisposable
    {
        private readonly IAppsFlyerHandlerManager _appsFlyerHandlerManager;
        private readonly object _ctsLock;
        private readonly IGameUninstallRegistryService _gameUninstallRegistryService;
        private readonly IRequirementDownloadService _requirementDownloadService;
        private readonly IRequirementPackageService _requirementPackageService;
        private readonly IUpdateCenterContextSupplier _updateCenterContextSupplier;
        private StringProps _commonProps;
        private CancellationTokenSource _cts;
        private bool _disposed;
        private GameInstallContext _gameInstallContext;
        private GameUpdateParams _gameUpdateParams;
        /// <summary>
        /// Progress counters over prerequisite packages, as count out of total.
        /// </summary>
        private int _packageCount;
        private int _packageTotal;
        private IRequirementPackageProvider _requirementPackageProvider;
        private int _updateGlobalVersion;

        public GameSilentDownloadInstaller(IGameInfoService gameInfoService, GameRegistryHandler gameRegistryHandler, IReservedInstallationService reservedInstallationService,
            GameSettingHandler gameSettingHandler, IAppsFlyerHandlerManager appsFlyerHandlerManager, IGameUninstallRegistryService gameUninstallRegistryService,
            IRequirementDownloadService requirementDownloadService, IRequirementPackageService requirementPackageService,
            IUpdateCenterContextSupplier updateCenterContextSupplier, ILogHandler logHandler)
            : base(gameInfoService, gameRegistryHandler, reservedInstallationService, gameSettingHandler, logHandler)
        {
            _appsFlyerHandlerManager = appsFlyerHandlerManager;
            _gameUninstallRegistryService = gameUninstallRegistryService;
            _requirementDownloadService = requirementDownloadService;
            _requirementPackageService = requirementPackageService;
            _updateCenterContextSupplier = updateCenterContextSupplier;
            _ctsLock = new object();
        }

        /// <summary>
        /// The game joins the update center as its install starts, wherever it was started; the install
        /// installs the packages the game needs, counting them as progress, then lists the game
        /// among the system's installed programs. The game's files come with the update job that
        /// follows the install.
        /// </summary>
        protected override async Task StartInstallAsync()
        {
            // The job id is null here, so this state is not tied to the handler's job id.
            _updateCenterContextSupplier.AddUpdateContext(new GameJobState(null, GameInfo, Context.UpdateMode, Context.UpdateRequestType,
                Formula.Data.GameServices.GameServiceStatus.Installing));
            CancellationToken cancellationToken;
            lock (_ctsLock)
            {
                // A fresh source for each run. The token is copied out inside the lock, so the
                // work below keeps using this token even if the source is replaced later.
                _cts = new CancellationTokenSource();
                cancellationToken = _cts.Token;
            }

            _gameInstallContext = Context;
            _gameUpdateParams = new GameUpdateParams(GameInfo, (int)Context.UpdateMode, Context.UpdateRequestType.ToString(), null);
            _commonProps = new StringProps { ["gameId"] = GameInfo.GameId, ["installedPath"] = GameInstallationOptions.InstalledPath };

            // A package that fails is not recorded as installed, so that the run's check tries it again.
            var failed = false;
            // Download and install failures set the same flag; the packages that did download are
            // still installed.
            var packages = await _requirementDownloadService.DownloadPackageInstallersAsync(GameInfo, onFailure: (name, e) => failed = true, cancellationToken: cancellationToken).ConfigureAwait(false);
            _packageCount = 0;
            // With zero packages nothing is reported or installed, which also keeps
            // ReportPackageProgress from dividing by zero.
            _packageTotal = packages.Length;
            if (_packageTotal > 0)
            {
                _requirementPackageProvider = new RequirementPackageProvider(LogHandler);
                // Reports 0 out of the total before the first installer runs.
                ReportPackageProgress();
                await _requirementPackageProvider.InstallAllAsync(packages, onFailure: (name, e) => failed = true, onComplete: () =>
                {
                    // Counted after each package, whether it failed or not. Example: with 4
                    // packages the reports are 0, 25, 50, 75 and 100 percent, unless a fatal exit
                    // code or a cancel ends the loop early.
                    _packageCount++;
                    ReportPackageProgress();
                }, cancellationToken: cancellationToken).ConfigureAwait(false);
                if (!failed)
                {
                    // Only the downloaded set would be recorded; a failed download has already set
                    // failed, so in that case nothing is recorded.
                    _requirementPackageService.SetInstalledHistory(GameInfo, packages);
                }
            }

            // Checked before the registry entry is written, so a cancelled install does not appear
            // among the system's installed programs.
            cancellationToken.ThrowIfCancellationRequested();
            _gameUninstallRegistryService.CreateUninstallRegistry(GameInfo);
        }

        protected override Task CancelInstallAsync()
        {
            lock (_ctsLock)
            {
                if (!_disposed)
                {
                    // Skipped once disposed, because cancelling a disposed CancellationTokenSource
                    // throws ObjectDisposedException.
                    _cts?.Cancel();
                }
            }

            // Called outside the lock; before any package has started, the provider is null and
            // only the token is cancelled.
            return _requirementPackageProvider?.ExitAsync() ?? Task.CompletedTask;
        }

        public void Dispose()
        {
            lock (_ctsLock)
            {
                _disposed = true;
                _cts?.Dispose();
            }
        }

        private void ReportPackageProgress()
        {
            // Integer percentage, so 1 of 3 packages gives 33.
            ReportProgress(new GameStateProgress(GameProgressStatus.Update, Formula.Data.GameServices.GameServiceStatus.Installing, UpdateProgressType.RequirementPackage,
                new UpdateProgressInfo { CurrentCount = (uint)_packageCount, TotalFileCount = (uint)_packageTotal }, _packageCount * 100 / _packageTotal));
        }
    }
}
