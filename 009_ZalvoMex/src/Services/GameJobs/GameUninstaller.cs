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
        
        private GameUpdateParams _gameUpdateParams;
        /// <summary>
        /// Copied from the context when a job starts.
        /// </summary>
        private bool _isForceUninstall;
        private string _keepFilePattern;
    }
}
