using System;
using ZalvoMex.Properties;
using Formula.Core.Logging;

namespace ZalvoMex.Helpers
{
    public static partial class VersionHelper
    {
        private static readonly Lazy<string> _version = new Lazy<string>(() => Resources.Version);
        /// <summary>
        /// Built lazily as "Application Version Environment" in that order and separated by spaces.
        /// </summary>
        private static readonly Lazy<string> _userAgentVersion = new Lazy<string>(() => $"{Application} {Resources.Version} {Environment}");

        public const string DefaultVersion = "2.0.0.0";
        /// <summary>
        /// Used when the Chromium version cannot be read.
        /// </summary>
        private const string FallbackChromiumVersion = "0.0.0.0";
    }
}
