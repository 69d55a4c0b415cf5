using Formula.Core;

namespace ZalvoMex.Core
{
    internal static class PurpleLogConfigurator
    {
        #region Fields

        private const string LogFileName = "Purple";

        /// <summary>
        /// Each line holds the date, the thread padded to two characters, the level padded to five,
        /// then the message.
        /// </summary>
        private const string ConversionPattern = "%date [%-2thread] %-5level - %Message%newline";

        /// <summary>
        /// Appended to the log file name, so each day writes a separate file such as
        /// "Purple_20240101"-style names.
        /// </summary>
        private const string DatePattern = "_yyyyMMdd";

        /// <summary>
        /// Up to 10 rolled backups are kept beside the active file, so one log name spans at most
        /// about 11 files.
        /// </summary>
        private const int MaxSizeRollBackups = 10;

        /// <summary>
        /// 4194304 bytes is 4 MiB (4 * 1024 * 1024); a log file rolls over once it passes this
        /// size.
        /// </summary>
        private const long MaxFileSize = 4194304L;

        /// <summary>
        /// Guards the static configuration state below, which can be applied from more than one
        /// thread.
        /// </summary>
        private static readonly object _syncRoot;

        private static ServiceNetwork _network;

        private static bool _encrypt;

        /// <summary>
        /// Records whether the configurator already subscribed, so that a handler is not attached
        /// twice.
        /// </summary>
        private static bool _isSubscribed;

        /// <summary>
        /// Set while a configuration is being applied, so that a second request arriving mid-apply
        /// can be told apart.
        /// </summary>
        private static bool _isApplying;

        #endregion
    }
}
