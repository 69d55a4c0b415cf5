namespace ZalvoMex.Handlers
{
    /// <summary>
    /// Handles the maintenance state of games and of the launcher.
    /// </summary>
    public interface IMaintenanceHandler
    {
        /// <summary>
        /// Whether the game is under maintenance now.
        /// </summary>
        System.Threading.Tasks.Task<bool> IsMaintenanceAsync(Formula.Data.Game.GameInfo gameInfo);
    }
}
