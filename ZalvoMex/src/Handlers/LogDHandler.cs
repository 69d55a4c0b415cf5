using Formula.Infrastructure.Logis;
using Formula.Services.Log.Handlers;
using Formula.Services.Log.Models.Logis;

namespace ZalvoMex.Handlers
{
    /// <summary>
    /// Sends log payloads through the Logis service; a failed send is written to the local log.
    /// </summary>
    public class LogDHandler : ILogDHandler
    {
        private readonly ILogisService _logisService;

        private readonly ILogHandler _logHandler;

        public LogDHandler(ILogisService logisService, ILogHandler logHandler)
        {
            _logisService = logisService;
            _logHandler = logHandler;
        }

        public void WriteLog(ILogisLogPayload payload)
        {
            _logisService.WriteLog(payload, message => _logHandler.WriteError($"Logis {payload.Key}: {message}"));
        }
    }
}
