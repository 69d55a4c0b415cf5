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

        /// <summary>
        /// The purple data of the launcher's own app configuration, with its custom fields.
        /// </summary>
        System.Threading.Tasks.Task<Formula.Services.Platform.Data.AppConfigPurpleDataResult> GetPurpleMaintenanceAsync();
    }
}
