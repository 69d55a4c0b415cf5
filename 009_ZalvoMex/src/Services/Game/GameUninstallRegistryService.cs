using Formula.Data.Common.Game;
using Formula.Data.Game;
using Formula.Data.Models.Game;
using Formula.IO;
using Formula.Security;
using Formula.Services.Platform.PlatformModels;
using Formula.Updaters.Data;
using Microsoft.Win32;
using ZalvoMex.Models;
using ZalvoMex.PolicyValidator.Constants;
using ZalvoMex.PolicyValidator.Validators;

namespace ZalvoMex.Services.Game
{
    /// <summary>
    /// Provides services for managing uninstall registry entries for games 
    /// </summary>
    public class GameUninstallRegistryService : IGameUninstallRegistryService
    {
        /// <summary>
        /// Format for the uninstall key name; the two arguments are joined after the prefix.
        /// </summary>
        private const string
            UninstallRegistryKeyTemplate = @"NC {0}{1}";
        /// <summary>
        /// Matches a drive-letter path up to a quote or other character not allowed in paths.
        /// </summary>
        private const string
            PathRegex = @"[a-zA-Z]:\\[^""*<>?|]+";
        /// <summary>
        /// Standard Windows key under which uninstall entries are listed.
        /// </summary>
        private const string UninstallRegistryPath = @"Software\Microsoft\Windows\CurrentVersion\Uninstall";
    }
}
