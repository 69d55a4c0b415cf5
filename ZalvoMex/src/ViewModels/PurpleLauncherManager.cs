/*
 * Implements IPurpleLauncherManager for a launcher folder. It names the PurpleLauncher.ini file, a
 * section called Target, the entry names NewTarget and OldTarget, the Purple.exe file and
 * UpdatedList.dat. It also keeps a launcher id, the current, new and old launcher paths, a logger
 * and insights tracking.
 */
using System.Runtime;
using Newtonsoft.Json;
using ZalvoMex.Core.Util;
using ZalvoMex.Messages;
using ZalvoMex.Models;
using ZalvoMex.Services.Agent;
using ZalvoMex.Services.Game;
using Splat;
using Formula.Infrastructure.ApplicationInsights;

namespace ZalvoMex.ViewModels
{
    /// <summary>
    /// Manages PurpleLauncher.
    /// It is supposed to be used along with purple application together.
    /// </summary>
    public class PurpleLauncherManager : IPurpleLauncherManager
    {
        /// <summary>
        /// The names are constants, so every path built from them shares one spelling.
        /// </summary>
        private const string PurpleLauncherIniFile = "PurpleLauncher.ini";
        private const string PurpleLauncherIniNewTarget = "NewTarget";
        private const string PurpleLauncherIniOldTarget = "OldTarget";
        private const string PurpleLauncherIniSection = "Target";
        private const string PurpleFile = "Purple.exe";
        private const string UpdatedListFile = "UpdatedList.dat";
        private readonly string _launcherId;
        private readonly IAppInsights _appInsights;
        private readonly ILogger _logger;
        /// <summary>
        /// The three launcher paths are readonly, so each is fixed once the manager is constructed.
        /// </summary>
        private readonly string _purpleLauncherCurrentPath;
        private readonly string _purpleLauncherNewPath;
        private readonly string _purpleLauncherOldPath;
    }
}
