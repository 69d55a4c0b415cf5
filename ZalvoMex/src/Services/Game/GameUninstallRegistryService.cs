/*
 * Reads and writes games' uninstall entries under the current user's Uninstall key. The launcher's
 * key for a game is named from its game id and app group code. CreateUninstallRegistry fills it so
 * that the system lists the game with an uninstall command that calls the launcher,
 * BackupGameUninstallInfos marks it before an uninstall, and IsGameUninstalling and
 * GetBackupGameUninstallInfo read that mark back. Keys of other installers are found by scanning
 * every subkey for a matching install location, and paths match after full-path normalization and
 * removal of a trailing separator, ignoring case.
 */
using Formula.Data.Game;
using Formula.Updaters.Data;
using Microsoft.Win32;
using System;
using System.IO;
using System.Reflection;
using System.Text.RegularExpressions;
using ZalvoMex.Infrastructure;
using ZalvoMex.Services.Game.Keys;
using ZalvoMex.Models;

namespace ZalvoMex.Services.Game
{
    /// <summary>
    /// Provides services for managing uninstall registry entries for games 
    /// </summary>
    public class GameUninstallRegistryService : IGameUninstallRegistryService
    {
        /// <summary>
        /// {0} takes the game id and {1} the app group code, with nothing between them.
        /// </summary>
        private const string
            UninstallRegistryKeyTemplate = @"NC {0}{1}";
        private const string
            PathRegex = @"[a-zA-Z]:\\[^""*<>?|]+";
        /// <summary>
        /// Relative to the current user's hive in every method here.
        /// </summary>
        private const string UninstallRegistryPath = @"Software\Microsoft\Windows\CurrentVersion\Uninstall";

        /// <summary>
        /// The launcher's key for a game's uninstall, under the user's hive.
        /// </summary>
        public static string GetSubKey(GameInfo gameInfo)
        {
            return $@"{UninstallRegistryPath}\{string.Format(UninstallRegistryKeyTemplate, gameInfo.GameId, gameInfo.AppGroupCode)}";
        }

        /// <summary>
        /// The launcher's key for the game, when it names installedPath as the game's folder.
        /// </summary>
        public UninstallRegistryInfo GetUninstallRegistryInfo(string gameInstalledPath, GameInfo gameInfo)
        {
            var subKey = GetSubKey(gameInfo);
            using (var key = Registry.CurrentUser.OpenSubKey(subKey))
            {
                // A missing key, or one whose install location is another folder, gives null.
                if (key == null || !SamePath(key.GetValue(RegistryKeys.InstallLocation) as string, gameInstalledPath))
                {
                    return null;
                }

                // Gives the key and the name of its uninstall value, not the uninstall string
                // itself.
                return new UninstallRegistryInfo
                {
                    SubKey = subKey,
                    UninstallStringValueName = RegistryKeys.UninstallString,
                    InstallSource = key.GetValue(RegistryKeys.InstallSource) as string,
                };
            }
        }

        /// <summary>
        /// A key of another maker's installer that names installedPath as its folder.
        /// </summary>
        public UninstallRegistryInfo GetUnsupportedUninstallRegistryInfo(string gameInstalledPath)
        {
            // No Uninstall key gives an empty list, and so null.
            using (var uninstall = Registry.CurrentUser.OpenSubKey(UninstallRegistryPath))
            {
                // The first match, in the order the registry lists the names, wins; the launcher's
                // own keys are scanned too.
                foreach (var name in uninstall?.GetSubKeyNames() ?? new string[0])
                {
                    using (var key = uninstall.OpenSubKey(name))
                    {
                        // A subkey that cannot be opened gives null and is passed over.
                        if (SamePath(key?.GetValue(RegistryKeys.InstallLocation) as string, gameInstalledPath))
                        {
                            return new UninstallRegistryInfo
                            {
                                SubKey = $@"{UninstallRegistryPath}\{name}",
                                UninstallStringValueName = RegistryKeys.UninstallString,
                                InstallSource = key.GetValue(RegistryKeys.InstallSource) as string,
                            };
                        }
                    }
                }
            }

            return null;
        }

        /// <summary>
        /// Marks the game's key as uninstalling and keeps what its uninstall needs, so that an
        /// uninstall cut short can be taken up again.
        /// </summary>
        public void BackupGameUninstallInfos(GameUninstallInfo gameUninstallInfo)
        {
            // Opens the key or creates it; values already there are overwritten.
            using (var key = Registry.CurrentUser.CreateSubKey(gameUninstallInfo.UninstallRegistryInfo.SubKey))
            {
                // The value IsGameUninstalling looks for.
                key.SetValue(RegistryKeys.Uninstalling, 1);
                key.SetValue(RegistryKeys.DisplayName, gameUninstallInfo.GameName ?? string.Empty);
                key.SetValue(RegistryKeys.InstalledPath, gameUninstallInfo.DefaultInstallDirectory ?? string.Empty);
                // Null subkeys are stored as an empty multi-string list.
                key.SetValue(RegistryKeys.RegistryPath, gameUninstallInfo.RegistrySubKeys ?? new string[0], RegistryValueKind.MultiString);
            }
        }

        public bool IsGameUninstalling(GameInfo gameInfo)
        {
            using (var key = Registry.CurrentUser.OpenSubKey(GetSubKey(gameInfo)))
            {
                // Only an integer value of 1 counts; a missing key or value, 0, or a string gives
                // false.
                return key?.GetValue(RegistryKeys.Uninstalling) is int uninstalling && uninstalling == 1;
            }
        }

        public GameUninstallInfo GetBackupGameUninstallInfo(GameInfo gameInfo)
        {
            var subKey = GetSubKey(gameInfo);
            using (var key = Registry.CurrentUser.OpenSubKey(subKey))
            {
                // Any Uninstalling value, even 0, counts here, unlike IsGameUninstalling, which
                // needs 1.
                if (key?.GetValue(RegistryKeys.Uninstalling) == null)
                {
                    return null;
                }

                // The install source is not kept in the backup and comes back unset.
                return new GameUninstallInfo
                {
                    GameName = key.GetValue(RegistryKeys.DisplayName) as string,
                    DisplayVersion = key.GetValue("DisplayVersion") as string,
                    DefaultInstallDirectory = key.GetValue(RegistryKeys.InstalledPath) as string,
                    RegistrySubKeys = key.GetValue(RegistryKeys.RegistryPath) as string[],
                    UninstallRegistryInfo = new UninstallRegistryInfo { SubKey = subKey, UninstallStringValueName = RegistryKeys.UninstallString },
                };
            }
        }

        /// <summary>
        /// The first drive path in data, such as an uninstall string; empty when there is none.
        /// </summary>
        public string GetPath(string data)
        {
            // Null data is searched as empty, and no match gives "".
            return Regex.Match(data ?? string.Empty, PathRegex).Value.Trim();
        }

        /// <summary>
        /// Lists the game in the system's installed programs, its uninstall going through the
        /// launcher.
        /// </summary>
        public void CreateUninstallRegistry(GameInfo gameInfo)
        {
            // Empty when there is no entry assembly.
            var launcherPath = Assembly.GetEntryAssembly()?.Location ?? string.Empty;
            using (var key = Registry.CurrentUser.CreateSubKey(GetSubKey(gameInfo)))
            {
                // The list shows the game id as the name.
                key.SetValue(RegistryKeys.DisplayName, gameInfo.GameId);
                // Needs UpdateInfo. Both location values take the target directory, and
                // GetUninstallRegistryInfo later matches on InstallLocation.
                key.SetValue(RegistryKeys.InstallLocation, gameInfo.UpdateInfo.TargetDirectory);
                key.SetValue(RegistryKeys.InstalledPath, gameInfo.UpdateInfo.TargetDirectory);
                key.SetValue(RegistryKeys.DisplayIcon, launcherPath);
                // The launcher's quoted path, then the uninstall option, the game id option and
                // the id.
                key.SetValue(RegistryKeys.UninstallString, $"\"{launcherPath}\" {ExecutingOptionNames.Uninstall} {ExecutingOptionNames.GameId} {gameInfo.GameId}");
                key.SetValue(RegistryKeys.Publisher, "NC");
            }
        }

        private static bool SamePath(string path, string other)
        {
            // An empty or null side never matches. Example: "C:\Games\X\" and "c:\games\x" match;
            // a path with invalid characters makes GetFullPath throw.
            return !string.IsNullOrEmpty(path) && !string.IsNullOrEmpty(other)
                   && string.Equals(Path.GetFullPath(path).TrimEnd(Path.DirectorySeparatorChar), Path.GetFullPath(other).TrimEnd(Path.DirectorySeparatorChar), StringComparison.OrdinalIgnoreCase);
        }
    }
}
