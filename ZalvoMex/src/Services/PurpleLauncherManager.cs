using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using Formula.Data.Game;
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

        /// <summary>
        /// installedPath is the launcher's folder: Purple.exe, PurpleLauncher.ini, UpdatedList.dat
        /// and a folder per version; runningPath is the version folder this launcher runs from.
        /// </summary>
        public PurpleLauncherManager(string installedPath, string runningPath, Lazy<ILogHandler> logHandler, Lazy<IMaintenanceHandler> maintenanceHandler)
        {
            _installedPath = installedPath;
            _logHandler = logHandler;
            _maintenanceHandler = maintenanceHandler;
            _purpleLauncherIniPath = Path.Combine(installedPath, PurpleLauncherIniFile);
            _updatedListPath = Path.Combine(installedPath, UpdatedListFile);
            SafetyDirectoryName = new[] { Path.GetFullPath(runningPath).TrimEnd(Path.DirectorySeparatorChar) };
        }

        /// <summary>
        /// The last version folder the updates recorded; null when there is none.
        /// </summary>
        public string GetLatestPurplePathFromUpdatedList()
        {
            return IsUpdatedListFileExists() ? File.ReadAllLines(_updatedListPath).LastOrDefault(x => !string.IsNullOrWhiteSpace(x)) : null;
        }

        /// <summary>
        /// After an update: the newest version folder beside the launcher's becomes the ini's new
        /// target, the launcher's the old one, and the updated list records it.
        /// </summary>
        public void SetPurpleLauncher(GameInfo gameInfo)
        {
            var current = Path.GetFullPath(gameInfo.UpdateInfo.TargetDirectory).TrimEnd(Path.DirectorySeparatorChar);
            var newTarget = Directory.GetDirectories(Path.GetDirectoryName(current))
                                     .Where(x => int.TryParse(Path.GetFileName(x), out _))
                                     .OrderBy(x => int.Parse(Path.GetFileName(x)))
                                     .LastOrDefault() ?? current;
            WriteTargets(newTarget, current);
            File.AppendAllLines(_updatedListPath, new[] { newTarget });
            _logHandler.Value.Debug($"[PurpleLauncherManager] the launcher starts from {newTarget}");
        }

        public void SetPurpleLauncherIfNotExists()
        {
            if (!File.Exists(_purpleLauncherIniPath))
            {
                WriteTargets(SafetyDirectoryName[0], SafetyDirectoryName[0]);
            }
        }

        /// <summary>
        /// True when the launcher runs from the ini's new target, or no ini says otherwise.
        /// </summary>
        public bool IsLatestVersion()
        {
            var newTarget = ReadTarget(PurpleLauncherIniNewTarget);
            return newTarget == null || string.Equals(Path.GetFullPath(newTarget).TrimEnd(Path.DirectorySeparatorChar), SafetyDirectoryName[0], StringComparison.OrdinalIgnoreCase);
        }

        public bool IsUpdatedListFileExists() => File.Exists(_updatedListPath);

        public void DeleteUpdatedListFile() => File.Delete(_updatedListPath);

        /// <summary>
        /// Deletes the version folders other than the running one and the ini's targets; the agents'
        /// folders are kept. With fewer than SafetyDeleteCount path parts the folder is not the
        /// launcher's, and nothing is deleted.
        /// </summary>
        public void DeleteOldVersionAll()
        {
            var keep = new[] { ReadTarget(PurpleLauncherIniNewTarget), ReadTarget(PurpleLauncherIniOldTarget) }
                .Where(x => x != null).Select(x => Path.GetFullPath(x).TrimEnd(Path.DirectorySeparatorChar)).Concat(SafetyDirectoryName).ToArray();
            if (Path.GetFullPath(_installedPath).Split(new[] { Path.DirectorySeparatorChar }, StringSplitOptions.RemoveEmptyEntries).Length < SafetyDeleteCount)
            {
                return;
            }

            foreach (var directory in Directory.GetDirectories(_installedPath).Select(Path.GetFullPath))
            {
                if (keep.Contains(directory, StringComparer.OrdinalIgnoreCase) || Regex.IsMatch(directory, PurpleKeepFilePattern, RegexOptions.IgnoreCase))
                {
                    continue;
                }

                try
                {
                    Directory.Delete(directory, true);
                }
                catch (Exception e) when (e is IOException || e is UnauthorizedAccessException)
                {
                    _logHandler.Value.WriteError($"[PurpleLauncherManager] {directory} stays: {e.Message}");
                }
            }
        }

        public Task<AppActivationInfo> GetAppActivationInfoAsync()
        {
            return Task.Run(() => new AppActivationInfo(IsLatestVersion()));
        }

        private void WriteTargets(string newTarget, string oldTarget)
        {
            File.WriteAllLines(_purpleLauncherIniPath, new[]
            {
                $"[{PurpleLauncherIniSection}]", $"{PurpleLauncherIniNewTarget}={newTarget}", $"{PurpleLauncherIniOldTarget}={oldTarget}"
            });
        }

        private string ReadTarget(string key)
        {
            return File.Exists(_purpleLauncherIniPath)
                ? File.ReadAllLines(_purpleLauncherIniPath).Where(x => x.StartsWith(key + "=", StringComparison.Ordinal)).Select(x => x.Substring(key.Length + 1)).FirstOrDefault()
                : null;
        }
    }
}
