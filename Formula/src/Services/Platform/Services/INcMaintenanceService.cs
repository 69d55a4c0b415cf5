namespace Formula.Services.Platform.Services
{
    /// <summary>
    /// Maintenance API.
    /// </summary>
    public interface INcMaintenanceService
    {
    }
}
