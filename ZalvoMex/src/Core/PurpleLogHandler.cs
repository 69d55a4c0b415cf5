using Formula.Services.Log.Handlers;
using log4net;

namespace ZalvoMex.Core
{
    /// <summary>
    /// The program's logger: writes through log4net into the file PurpleLogConfigurator sets up.
    /// </summary>
    public class PurpleLogHandler : ILogHandler
    {
        #region Fields

        private readonly ILog _log;

        #endregion

        public PurpleLogHandler(string name)
        {
            _log = LogManager.GetLogger(typeof(PurpleLogHandler).Assembly, name);
        }

        /// <inheritdoc />
        public void Debug(string message) => _log.Debug(message);

        /// <inheritdoc />
        public void WriteError(string message) => _log.Error(message);
    }
}
