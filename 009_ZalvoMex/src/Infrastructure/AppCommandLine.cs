using Formula.Core.Helpers;
using ZalvoMex.Properties;

namespace ZalvoMex.Infrastructure
{
    public class AppCommandLine
    {
        /// <summary>
        /// Parses raw arguments into ExecutingOptions.
        /// </summary>
        private readonly AppCommandLineHelper<ExecutingOptions> _appCommandLineHelper = null;
    }
}
