using System.Linq;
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

        public AppCommandLine()
        {
            _appCommandLineHelper = new AppCommandLineHelper<ExecutingOptions>();
        }

        /// <summary>
        /// Options that ExecutingOptions does not know are ignored; a command line holding a value
        /// that ArgumentValueValidator rejects gives the defaults, like one that does not parse.
        /// </summary>
        public ExecutingOptions Parse(string[] args)
        {
            return _appCommandLineHelper.GetOptions(args.All(ArgumentValueValidator.IsValid) ? args : new string[0]);
        }
    }
}
