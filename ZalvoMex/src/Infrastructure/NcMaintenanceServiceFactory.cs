/*
 * Creates a maintenance service for a given URI and logs that URI at debug level first; each call
 * returns a new NcMaintenanceService.
 */
using Formula.Services.Log.Handlers;
using Formula.Services.Platform.Services;

namespace ZalvoMex.Infrastructure
{
    public class NcMaintenanceServiceFactory : INcMaintenanceServiceFactory
    {
        private readonly ILogHandler _logHandler = null;

        public NcMaintenanceServiceFactory(ILogHandler logHandler)
        {
            _logHandler = logHandler;
        }

        public INcMaintenanceService Create(string maintenanceServiceUri)
        {
            _logHandler.Debug($"[{nameof(NcMaintenanceServiceFactory)}] {maintenanceServiceUri}");
            return new NcMaintenanceService(maintenanceServiceUri);
        }
    }
}
