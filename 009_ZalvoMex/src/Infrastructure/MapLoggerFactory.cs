using Formula.Core.Handlers;
using Formula.Core.Logging;
using Formula.Services.Log.Handlers;
using Formula.Services.Log.Serializables;
using Formula.Services.Platform.Services;
using ZalvoMex.Handlers;
using ZalvoMex.Services;

namespace ZalvoMex.Infrastructure
{
    public class MapLoggerFactory : IMapLoggerFactory
    {
        private readonly IDeviceInfoExceptionHandler _deviceInfoExceptionHandler = null;
        private readonly ILogHandler _logHandler = null;
    }
}
