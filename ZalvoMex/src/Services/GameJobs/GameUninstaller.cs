/*
 * Runs one uninstall job on a pool thread through a new uninstall service, turning the service's
 * status events into progress reports and its outcome into a result. ProcessGameAsync copies the
 * context's options into fields, logs the start, subscribes OnStatusChanged, awaits the service's
 * Uninstall and logs the outcome. OnStatusChanged maps uninstalling, script execution and success
 * to progress 0, 50 and 100, and keeps the exception of an Error event for the failure result. The
 * fields hold one job's state and are overwritten when the next job starts.
 */
using System.Threading;
using System.Threading.Tasks;
using Formula.Data.GameServices;
using Formula.Services.Log.Handlers;
using Formula.Services.Log.Models.Logis;
using ZalvoMex.Exceptions;
using ZalvoMex.Managers;
using ZalvoMex.Services.Logging;
using ZalvoMex.Services.Game;
using ZalvoMex.Services.Script;
using Formula.Install;
using Formula.Services.Log.Models;
using Formula.Services.Log.Models.Logis.Params;

namespace ZalvoMex.Services.GameJobs
{
    /// <summary>
    /// Runs a game uninstall, reports progress on a scale of 0 to DefaultTotalProgress and ends
    /// with a GameUninstallResult.
    /// </summary>
    public class GameUninstaller : GameProcessorBase<GameUninstallContext, GameStateProgress, GameUninstallResult>
    {
        /// <summary>
        /// Progress is reported against 100, so a value of 50 means half done.
        /// </summary>
        private const double DefaultTotalProgress = 100;
        
        private readonly IGameLogger _gameLogger;
        private readonly IGameUninstallRegistryService _gameUninstallRegistryService;
        private readonly IInstallerExecutorFactory _installerExecutorFactory;
        private readonly IPurpleScriptService _purpleScriptService;
        private readonly IRequirementPackageService _requirementPackageService;

        /// <summary>
        /// Log properties shared by every log entry this uninstall writes.
        /// </summary>
        private StringProps _commonProps;

        /// <summary>
        /// Not readonly, because it is assigned per job rather than injected.
        /// </summary>
        private IGameUninstallService _gameUninstallService;
        
        /// <summary>
        /// Built per job from the context; for an uninstall its UpdateMode is UpdateMode.None,
        /// since GameUninstallContext passes that to its base.
        /// </summary>
        private GameUpdateParams _gameUpdateParams;
        /// <summary>
        /// Copied from the context when a job starts.
        /// </summary>
        private bool _isForceUninstall;
        private string _keepFilePattern;

        /// <summary>
        /// Set by the uninstall service's error, for the result.
        /// </summary>
        private GameUninstallException _gameUninstallException;

        public GameUninstaller(IGameLogger gameLogger, IGameUninstallRegistryService gameUninstallRegistryService, IInstallerExecutorFactory installerExecutorFactory,
            IPurpleScriptService purpleScriptService, IRequirementPackageService requirementPackageService, ILogHandler logHandler)
            : base(logHandler)
        {
            _gameLogger = gameLogger;
            _gameUninstallRegistryService = gameUninstallRegistryService;
            _installerExecutorFactory = installerExecutorFactory;
            _purpleScriptService = purpleScriptService;
            _requirementPackageService = requirementPackageService;
        }

        protected override async Task<GameUninstallResult> ProcessGameAsync(GameUninstallContext context, CancellationToken cancellationToken)
        {
            _isForceUninstall = context.IsForceUninstall;
            _keepFilePattern = context.KeepFilePattern;
            // Cleared so an exception kept from an earlier job cannot end up in this job's failure
            // result.
            _gameUninstallException = null;
            _gameUpdateParams = new GameUpdateParams(context.GameInfo, (int)context.UpdateMode, context.UpdateMode.ToString(), null);
            _commonProps = new StringProps { ["gameId"] = context.GameInfo.GameId, ["isForceUninstall"] = _isForceUninstall.ToString() };
            // Through GameLogger this writes the payload's key to the local log and the whole
            // payload to the LogD handler.
            _gameLogger.WriteLog(_gameUpdateParams.ToPayload(LogisLogKeys.UninstallGameStarted));

            // A new service per job, built from the injected dependencies; subscribing before
            // Uninstall runs means the first status change is heard.
            _gameUninstallService = new GameUninstallService(_gameLogger, _gameUninstallRegistryService, _installerExecutorFactory, _purpleScriptService, _requirementPackageService);
            _gameUninstallService.StatusChanged += OnStatusChanged;
            try
            {
                // The token is handed only to Task.Run, so it keeps the work from starting when
                // already cancelled; Uninstall itself gets no token.
                var isSuccess = await Task.Run(() => _gameUninstallService.Uninstall(context.GameInfo, _isForceUninstall, _keepFilePattern), cancellationToken).ConfigureAwait(false);
                _gameLogger.WriteLog(_gameUpdateParams.ToPayload(isSuccess ? LogisLogKeys.UninstallGameCompleted : LogisLogKeys.UninstallGameFailed));
                // A second, local-only entry that carries the common props, written as e.g.
                // "UninstallGameFailed gameId=<id>,isForceUninstall=True".
                _gameLogger.WriteLog(isSuccess ? "UninstallGameCompleted" : "UninstallGameFailed", _commonProps);
                // On failure the result carries the exception kept by the last Error event; when
                // no Error event came, it is null.
                return isSuccess ? new GameUninstallResult { IsSuccess = true } : new GameUninstallResult(_gameUninstallException);
            }
            finally
            {
                // Detached whether Uninstall returns or throws, so the handler does not stay
                // attached to the service.
                _gameUninstallService.StatusChanged -= OnStatusChanged;
            }
        }

        /// <summary>
        /// Runs on whatever thread the service raises StatusChanged on; statuses not listed below
        /// are ignored.
        /// </summary>
        private void OnStatusChanged(object sender, GameUninstallEventArgs e)
        {
            switch (e.GameUninstallStatus)
            {
                case GameUninstallStatus.Uninstalling:
                    ReportProgress(new GameStateProgress(GameProgressStatus.Start, GameServiceStatus.Uninstalling, UpdateProgressType.OnlyProgress));
                    break;
                case GameUninstallStatus.UninstallScriptExecuting:
                    // Half of DefaultTotalProgress, (int)(100 / 2) = 50, sent in the download
                    // field that GameProgressContextPresenter shows as the progress value.
                    ReportProgress(new GameStateProgress(GameProgressStatus.Update, GameServiceStatus.Uninstalling, UpdateProgressType.OnlyProgress, download: (int)(DefaultTotalProgress / 2)));
                    break;
                case GameUninstallStatus.Success:
                    // Success reports 100 with the NotInstalled status; PresenterServiceProvider
                    // routes it to OnUpdate, as it does every status it does not name.
                    ReportProgress(new GameStateProgress(GameProgressStatus.Success, GameServiceStatus.NotInstalled, UpdateProgressType.OnlyProgress, download: (int)DefaultTotalProgress));
                    break;
                case GameUninstallStatus.Error:
                    // Only stored: the job ends when Uninstall returns, and ProcessGameAsync then
                    // puts this exception in the failure result.
                    _gameUninstallException = e.Exception;
                    break;
            }
        }
    }
}
