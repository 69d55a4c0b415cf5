/*
 * Declares the creation of a maintenance service for a given service URI.
 */
using Formula.Services.Platform.Services;

namespace ZalvoMex.Infrastructure
{
    public interface INcMaintenanceServiceFactory
    {
        INcMaintenanceService Create(string maintenanceServiceUri);
    }
}
