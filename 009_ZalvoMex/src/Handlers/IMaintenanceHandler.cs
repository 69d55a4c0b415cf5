namespace ZalvoMex.Handlers
{
    /// <summary>
    /// Handles the maintenance state of games and of the launcher.
    /// </summary>
    public interface IMaintenanceHandler
    {
    }
}
