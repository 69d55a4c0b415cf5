using System.Collections.Generic;
using Formula.Services.Platform.Data;
using ZalvoMex.Properties;

namespace ZalvoMex.Helpers
{
    public static class PurpleViolationHelper
    {
        private static readonly string[] _additionalVerifyFiles = new string[]
        {
            "resources.pak",
        };

        /// <summary>
        /// Lower-case path fragment, so the paths compared against it must be lower-cased too.
        /// </summary>
        private static readonly string _targetPattern = "programdata\\wmi\\wbem\\repository";

        /// <summary>
        /// Files verified besides those of the caller's list.
        /// </summary>
        public static IReadOnlyList<string> AdditionalVerifyFiles => _additionalVerifyFiles;

        /// <summary>
        /// Whether <paramref name="path"/> lies in the WMI repository.
        /// </summary>
        public static bool IsViolationPath(string path)
        {
            return path.ToLowerInvariant().Contains(_targetPattern);
        }
    }
}
