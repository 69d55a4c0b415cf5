using Formula.Core.Logging;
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
    }
}
