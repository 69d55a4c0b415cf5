using System;
using System.IO;
using Formula.Core;
using log4net;
using log4net.Appender;
using log4net.Config;
using log4net.Layout;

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
        private const string ConversionPattern = "%date [%-2thread] %-5level - %message%newline";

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
        private static readonly object _syncRoot = new object();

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

        /// <summary>
        /// Points log4net at the rolling "Purple" file in <paramref name="logDirectory"/>: one file
        /// a day, rolled again by size. Applying again replaces the earlier setup.
        /// </summary>
        public static void Configure(string logDirectory)
        {
            lock (_syncRoot)
            {
                if (_isApplying)
                    return;

                _isApplying = true;
                try
                {
                    // The earlier appender lets go of the file before the new one opens it.
                    var repository = LogManager.GetRepository(typeof(PurpleLogConfigurator).Assembly);
                    repository.ResetConfiguration();

                    var appender = new RollingFileAppender
                    {
                        File = Path.Combine(logDirectory, LogFileName),
                        AppendToFile = true,
                        StaticLogFileName = false,
                        RollingStyle = RollingFileAppender.RollingMode.Composite,
                        DatePattern = DatePattern,
                        MaxSizeRollBackups = MaxSizeRollBackups,
                        MaxFileSize = MaxFileSize,
                        Layout = new PatternLayout(ConversionPattern),
                    };
                    appender.ActivateOptions();
                    BasicConfigurator.Configure(repository, appender);

                    if (!_isSubscribed)
                    {
                        // Flushes and closes the file when the process ends.
                        AppDomain.CurrentDomain.ProcessExit += (sender, e) => LogManager.Shutdown();
                        _isSubscribed = true;
                    }
                }
                finally
                {
                    _isApplying = false;
                }
            }
        }
    }
}
