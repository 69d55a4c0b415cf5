using Formula.Core.Logging;
using Formula.Services.Log.Handlers;
using Formula.Services.Platform.Services;

namespace ZalvoMex.Infrastructure
{
    public class NcMaintenanceServiceFactory : INcMaintenanceServiceFactory
    {
        private readonly ILogHandler _logHandler = null;
    }
}
