using Formula.Data.Game;
using Formula.Install;
using Formula.IO;
using Formula.Services.Log.Handlers;
using ZalvoMex.Services.Logging;
using ZalvoMex.Services.Script;
using System;

namespace ZalvoMex.Services.Game
{
    /// <summary>
    /// Runs a game's uninstaller with its scripts and required packages, raising status changes.
    /// </summary>
    public class GameUninstallService : IGameUninstallService
    {
        /// <summary>
        /// Directory name used by InstallShield-based installers for uninstall data.
        /// </summary>
        private const string InstallShieldDirectory = "InstallShield Installation Information";
        private readonly IGameLogger _gameLogger;
        private readonly IGameUninstallRegistryService _gameUninstallRegistryService;
        private readonly IInstallerExecutorFactory _installerExecutorFactory;
        private readonly IPurpleScriptService _purpleScriptService;
        private readonly IRequirementPackageService _requirementPackageService;
        private EventHandler<GameUninstallEventArgs> _uninstallStatusChanged;
    }
}
