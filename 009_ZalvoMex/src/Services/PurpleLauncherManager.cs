using System;
using System.Collections.Concurrent;
using System.Reactive.Disposables;
using System.Reactive.Subjects;
using Formula.Services.Log.Handlers;
using Formula.Updaters;
using JetBrains.Annotations;
using ZalvoMex.Common;
using ZalvoMex.Handlers;
using ZalvoMex.Services.SelfUpdate;
using Formula.Updaters.UpdateIni;
using Formula.Core.IO;
using ZalvoMex.Models;

namespace ZalvoMex.Services
{
    /// <summary>
    /// 퍼플 업데이트 관리
    /// </summary>
    public class PurpleLauncherManager : IPurpleLauncherManager
    {
        private const string PurpleLauncherIniFile = "PurpleLauncher.ini";

        /// <summary>
        /// Keys in the Target section of the ini file that hold the new and the old install target.
        /// </summary>
        private const string PurpleLauncherIniNewTarget = "NewTarget";

        private const string PurpleLauncherIniOldTarget = "OldTarget";

        private const string PurpleLauncherIniSection = "Target";

        private const string PurpleFile = "Purple.exe";

        private const string UpdatedListFile = "UpdatedList.dat";
        
        /// <summary>
        /// Number of entries used as a guard when deleting old files.
        /// </summary>
        private const int SafetyDeleteCount = 4;

        /// <summary>
        /// Paths under the purple-agent and purple-zone folders, matched as a whole folder name,
        /// are kept during cleanup.
        /// </summary>
        private const string PurpleKeepFilePattern = @"(\\purple-agent(\\|$))|(\\purple-zone(\\|$))";

        private readonly string _installedPath;

        private readonly Lazy<ILogHandler> _logHandler;

        private readonly Lazy<IMaintenanceHandler> _maintenanceHandler;

        private readonly string _purpleLauncherIniPath;

        private readonly string _updatedListPath;
        [CanBeNull]
        private readonly string[] SafetyDirectoryName;
    }
}
