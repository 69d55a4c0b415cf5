/*
 * Uninstalls a game synchronously. It marks the uninstall key as uninstalling with a backup of
 * what the uninstall needs, then runs the uninstall script and any other maker's uninstaller
 * registered for the same folder. After that it deletes the files and removes or unmarks the key,
 * and finally the game's stored requirement package data. StatusChanged reports Uninstalling, then
 * UninstallScriptExecuting when there is a script, then Success or Error. A failure becomes a
 * GameUninstallException that is logged and returned as false; the async calls are blocked on, so
 * the calling thread waits throughout.
 */
using Formula.Data.Game;
using Formula.Install;
using Formula.Services.Log.Handlers;
using ZalvoMex.Services.Logging;
using ZalvoMex.Services.Script;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Microsoft.Win32;
using ZalvoMex.Exceptions;
using ZalvoMex.Models;
using ZalvoMex.Services.Game.Keys;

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

        public GameUninstallService(IGameLogger gameLogger, IGameUninstallRegistryService gameUninstallRegistryService, IInstallerExecutorFactory installerExecutorFactory,
            IPurpleScriptService purpleScriptService, IRequirementPackageService requirementPackageService)
        {
            _gameLogger = gameLogger;
            _gameUninstallRegistryService = gameUninstallRegistryService;
            _installerExecutorFactory = installerExecutorFactory;
            _purpleScriptService = purpleScriptService;
            _requirementPackageService = requirementPackageService;
        }

        public event EventHandler<GameUninstallEventArgs> StatusChanged
        {
            add => _uninstallStatusChanged += value;
            remove => _uninstallStatusChanged -= value;
        }

        /// <summary>
        /// Runs the game's uninstall script and its own uninstaller where it has them, deletes its
        /// files but those matching keepFilePattern, and its uninstall key unless the script keeps
        /// it. With isIgnoreError, a failed script or uninstaller does not stop the rest.
        /// </summary>
        public bool Uninstall(GameInfo gameInfo, bool isIgnoreError, string keepFilePattern)
        {
            // Read before the try, so a game without update info throws here instead of reporting
            // Error.
            var installedPath = gameInfo.UpdateInfo.TargetDirectory;
            try
            {
                Raise(GameUninstallStatus.Uninstalling);
                // When the launcher has no key naming this folder, a fresh info for the launcher's
                // usual key is used, so the backup and the removal always have a key.
                var registryInfo = _gameUninstallRegistryService.GetUninstallRegistryInfo(installedPath, gameInfo)
                                   ?? new UninstallRegistryInfo { SubKey = GameUninstallRegistryService.GetSubKey(gameInfo), UninstallStringValueName = RegistryKeys.UninstallString };
                // The backup is written before anything is deleted, so an uninstall cut short
                // leaves the Uninstalling mark that IsGameUninstalling reads back.
                _gameUninstallRegistryService.BackupGameUninstallInfos(new GameUninstallInfo
                {
                    GameName = gameInfo.GameId,
                    DefaultInstallDirectory = installedPath,
                    RegistrySubKeys = new[] { registryInfo.SubKey },
                    UninstallRegistryInfo = registryInfo,
                });

                // Without a ticket, the script step is skipped and the key is deleted at the end.
                var ticket = _purpleScriptService.GetCanExecuteUninstallationAsync(gameInfo).GetAwaiter().GetResult();
                if (ticket.HasValue)
                {
                    Raise(GameUninstallStatus.UninstallScriptExecuting);
                    Step(isIgnoreError, () => _purpleScriptService.ExecuteUninstallScriptAsync(ticket.Value).GetAwaiter().GetResult());
                }

                // Scans every uninstall key for one that names this folder.
                var outsideRegistryInfo = _gameUninstallRegistryService.GetUnsupportedUninstallRegistryInfo(installedPath);
                // The launcher's own key is excluded, since its uninstall string starts the
                // launcher itself.
                if (outsideRegistryInfo != null && outsideRegistryInfo.SubKey != registryInfo.SubKey)
                {
                    Step(isIgnoreError, () => RunUninstaller(outsideRegistryInfo));
                }

                // Files matching keepFilePattern remain; with an empty pattern the whole folder
                // goes.
                DeleteFiles(installedPath, keepFilePattern);
                // The key is deleted unless the script says to keep it; a kept key loses only its
                // Uninstalling mark, so the game no longer counts as uninstalling.
                if (!(ticket.HasValue && _purpleScriptService.GetIsPreventGameRegistryDeletion(ticket.Value)))
                {
                    // The false argument means a key that is already gone raises no error.
                    Registry.CurrentUser.DeleteSubKeyTree(registryInfo.SubKey, false);
                }
                else
                {
                    // The key the script keeps is no longer uninstalling.
                    using (var key = Registry.CurrentUser.OpenSubKey(registryInfo.SubKey, true))
                    {
                        key?.DeleteValue(RegistryKeys.Uninstalling, false);
                    }
                }

                // Runs after the files and the key are gone, and only when every earlier step
                // succeeded.
                _requirementPackageService.DeleteStorageObjectAsync(gameInfo).GetAwaiter().GetResult();
                Raise(GameUninstallStatus.Success);
                return true;
            }
            catch (Exception e)
            {
                // Only the script and uninstaller steps can be ignored; a failed file or key
                // deletion always ends here.
                var exception = new GameUninstallException(gameInfo, e);
                _gameLogger.WriteException(exception);
                Raise(GameUninstallStatus.Error, exception);
                return false;
            }
        }

        /// <summary>
        /// When isIgnoreError is false, the filter does not match and the exception reaches the
        /// outer catch unchanged.
        /// </summary>
        private static void Step(bool isIgnoreError, Action action)
        {
            try
            {
                action();
            }
            catch (Exception) when (isIgnoreError)
            {
            }
        }

        /// <summary>
        /// Runs the uninstaller that another maker's key names, and waits for it.
        /// </summary>
        private void RunUninstaller(UninstallRegistryInfo registryInfo)
        {
            using (var key = Registry.CurrentUser.OpenSubKey(registryInfo.SubKey))
            {
                var uninstallString = key?.GetValue(registryInfo.UninstallStringValueName) as string;
                var fileName = _gameUninstallRegistryService.GetPath(uninstallString);
                // A missing key, value or path runs nothing and is not an error.
                if (string.IsNullOrEmpty(fileName))
                {
                    return;
                }

                var result = _installerExecutorFactory.Create().ExecuteAsync(fileName, uninstallString.Substring(uninstallString.IndexOf(fileName, StringComparison.Ordinal) + fileName.Length).Trim('"', ' '), 180)
                    .GetAwaiter().GetResult();
                // A timeout or a non-zero exit code throws, which Step swallows only with
                // isIgnoreError.
                if (result.IsTimedOut || result.ExitCode != 0)
                {
                    throw new InvalidOperationException($"The uninstaller {fileName} ended with {(result.IsTimedOut ? "a timeout" : result.ExitCode.ToString())}.");
                }
            }
        }

        /// <summary>
        /// Deletes the game's folder, or only the files that do not match keepFilePattern.
        /// </summary>
        private static void DeleteFiles(string installedPath, string keepFilePattern)
        {
            if (!Directory.Exists(installedPath))
            {
                return;
            }

            if (string.IsNullOrEmpty(keepFilePattern))
            {
                Directory.Delete(installedPath, true);
                return;
            }

            // keepFilePattern is a Directory.GetFiles search pattern matched in every subfolder;
            // "*.cfg" keeps every .cfg file. Folders are never deleted, even when they end up
            // empty.
            var kept = new HashSet<string>(Directory.GetFiles(installedPath, keepFilePattern, SearchOption.AllDirectories));
            // Both GetFiles calls return full paths from the same root, so an exact string match
            // decides which files to keep.
            foreach (var file in Directory.GetFiles(installedPath, "*", SearchOption.AllDirectories).Where(file => !kept.Contains(file)))
            {
                File.Delete(file);
            }
        }

        private void Raise(GameUninstallStatus status, GameUninstallException exception = null)
        {
            // Raised on the thread running the uninstall.
            _uninstallStatusChanged?.Invoke(this, new GameUninstallEventArgs(status, exception));
        }
    }
}
