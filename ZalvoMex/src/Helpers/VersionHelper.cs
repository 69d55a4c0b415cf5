/*
 * Gives the program version from Resources and a user agent version built from it, each computed
 * on its first read.
 */
using System;
using ZalvoMex.Properties;

namespace ZalvoMex.Helpers
{
    public static partial class VersionHelper
    {
        private static readonly Lazy<string> _version = new Lazy<string>(() => Resources.Version);
        /// <summary>
        /// Joins the assembly name, the version and the OS version with spaces. Being Lazy, it
        /// reads Application, which is declared below, only after type initialisation has set it.
        /// </summary>
        private static readonly Lazy<string> _userAgentVersion = new Lazy<string>(() => $"{Application} {Resources.Version} {Environment.OSVersion}");

        /// <summary>
        /// The program's name, the first part of the user agent version.
        /// </summary>
        private static readonly string Application = typeof(VersionHelper).Assembly.GetName().Name;

        public const string DefaultVersion = "2.0.0.0";
        private const string FallbackChromiumVersion = "0.0.0.0";

        public static string Version => _version.Value;

        public static string UserAgentVersion => _userAgentVersion.Value;
    }
}
