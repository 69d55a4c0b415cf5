/*
 * Gives the logging code its command-line options through a helper built once on first use;
 * Options calls GetOptions(null) again on every read.
 */
using Formula.Core.Helpers;
using Formula.Logging.Models;

namespace Formula.Logging.Helpers
{
    public static class LoggingCommandLineHelper
    {
        private static AppCommandLineHelper<LoggingExecutingOptions> _appCommandLineHelper;

        private static AppCommandLineHelper<LoggingExecutingOptions> AppCommandLineHelper =>
            _appCommandLineHelper ?? (_appCommandLineHelper = new AppCommandLineHelper<LoggingExecutingOptions>());

        public static LoggingExecutingOptions Options => AppCommandLineHelper.GetOptions(null);
    }
}
