using Formula.Core.Extensions;
using Formula.Services.Log.Handlers;
using System.Globalization;
using System.Linq.Expressions;
using Microsoft.Win32;
using ZalvoMex.Models;
using Formula.Storage;

namespace ZalvoMex.Services
{
    /// <summary>
    /// RegistryService 클래스
    /// </summary>
    public static class RegistryService
    {
        /// <summary>
        /// Root key name under which the launcher's values are stored.
        /// </summary>
        private const string RegistryRoot = "welvelio";

        public const string BaseDir = "BaseDir";

        public const string IsDownloadInstall = "IsDownloadInstall";

        private const string InstallerLanguage = "InstallerLanguage";

        /// <summary>
        /// LCID of Spanish with traditional sort, handled apart when reading the installer
        /// language.
        /// </summary>
        private const int SpanishTraditionalSortLcid = 1034;

        private const string Software = "Software";

        private const string Shortcuts = "Shortcuts";

        private const string InternalReport = "InternalReport";

        private const string InstallerType = "InstallerType";

        private static readonly string KeyPath = $@"{Software}\{RegistryRoot}";

        /// <summary>
        /// Reads a value of the launcher's key of the current user, as text; null when it is not set.
        /// </summary>
        public static string GetValue(string name)
        {
            using (var key = Registry.CurrentUser.OpenSubKey(KeyPath))
            {
                return key?.GetValue(name)?.ToString();
            }
        }

        public static void SetValue(string name, object value)
        {
            using (var key = Registry.CurrentUser.CreateSubKey(KeyPath))
            {
                key.SetValue(name, value);
            }
        }

        /// <summary>
        /// The language chosen in the installer, stored as an LCID; null when it is not set.
        /// </summary>
        public static CultureInfo GetInstallerLanguage()
        {
            if (!int.TryParse(GetValue(InstallerLanguage), out var lcid))
            {
                return null;
            }

            return lcid == SpanishTraditionalSortLcid ? new CultureInfo("es-ES") : new CultureInfo(lcid);
        }

        public static string GetShortcuts() => GetValue(Shortcuts);

        public static string GetInternalReport() => GetValue(InternalReport);

        public static string GetInstallerType() => GetValue(InstallerType);
    }
}
