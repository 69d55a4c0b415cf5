/*
 * Builds a new MapLogHandler for each API gate. Each handler gets the device-info exception
 * handler and the log handler this factory was constructed with.
 */
using Formula.Core.Handlers;
using Formula.Services.Log.Handlers;
using Formula.Services.Platform.Services;
using ZalvoMex.Handlers;
using ZalvoMex.Services;

namespace ZalvoMex.Infrastructure
{
    public class MapLoggerFactory : IMapLoggerFactory
    {
        private readonly IDeviceInfoExceptionHandler _deviceInfoExceptionHandler = null;
        private readonly ILogHandler _logHandler = null;

        public MapLoggerFactory(IDeviceInfoExceptionHandler deviceInfoExceptionHandler, ILogHandler logHandler)
        {
            _deviceInfoExceptionHandler = deviceInfoExceptionHandler;
            _logHandler = logHandler;
        }

        public ILogHandler Create(ApiGate apiGate) => new MapLogHandler(apiGate, _deviceInfoExceptionHandler, _logHandler);
    }
}
