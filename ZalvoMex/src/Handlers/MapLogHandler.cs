using System;
using System.Threading.Tasks;
using Formula.Core.Handlers;
using Formula.Services.Log.Handlers;
using Formula.Services.Platform.Services;

namespace ZalvoMex.Handlers
{
    /// <summary>
    /// Writes to the local log, and sends errors with the device they happened on to the MAP log through the API gate.
    /// </summary>
    public class MapLogHandler : ILogHandler
    {
        private readonly ApiGate _apiGate;
        private readonly IDeviceInfoExceptionHandler _deviceInfoExceptionHandler;
        private readonly ILogHandler _logHandler;

        public MapLogHandler(ApiGate apiGate, IDeviceInfoExceptionHandler deviceInfoExceptionHandler, ILogHandler logHandler)
        {
            _apiGate = apiGate;
            _deviceInfoExceptionHandler = deviceInfoExceptionHandler;
            _logHandler = logHandler;
        }

        public void Debug(string message) => _logHandler.Debug(message);

        public void WriteError(string message)
        {
            _logHandler.WriteError(message);
            _ = SendAsync(message);
        }

        private async Task SendAsync(string message)
        {
            string osVersion = null;
            try
            {
                osVersion = Environment.OSVersion.VersionString;
            }
            catch (InvalidOperationException e)
            {
                _deviceInfoExceptionHandler.Handle(e);
            }

            try
            {
                await _apiGate.WriteMapLogAsync(new { level = "error", message, osVersion }).ConfigureAwait(false);
            }
            catch (Exception e)
            {
                _logHandler.Debug($"[{nameof(MapLogHandler)}] not sent: {e.Message}");
            }
        }
    }
}
