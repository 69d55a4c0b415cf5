using Formula.Services.Log.Handlers;

namespace Formula.InjectionServices.Loggers
{
    /// <summary>
    /// Writes the agent's traffic to the program's log.
    /// </summary>
    public class PurpleZoneAgentLogger : IPurpleZoneAgentLogger
    {
        private readonly ILogHandler _logHandler;

        public PurpleZoneAgentLogger(ILogHandler logHandler)
        {
            _logHandler = logHandler;
        }

        public void Request(string command) => _logHandler.Debug($"[PurpleZoneAgent] request {command}");

        public void Error(string command, string reason) => _logHandler.WriteError($"[PurpleZoneAgent] {command} failed: {reason}");
    }
}
