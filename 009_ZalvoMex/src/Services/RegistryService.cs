using Formula.Core.Extensions;
using Formula.Services.Log.Handlers;
using System.Linq.Expressions;
using ZalvoMex.Models;
using Formula.Core.Diagnostics;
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
    }
}
