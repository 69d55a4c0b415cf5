using Formula.Services.Core;

namespace Formula.Services.Platform.Services
{
    /// <summary>
    /// Maintenance API at its own address.
    /// </summary>
    public class NcMaintenanceService : WebApiServiceCore, INcMaintenanceService
    {
        /// <param name="maintenanceServiceUri">Address of the maintenance endpoint.</param>
        public NcMaintenanceService(string maintenanceServiceUri) : base(maintenanceServiceUri, 0)
        {
        }
    }
}
