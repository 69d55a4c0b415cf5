namespace Formula.Data.Game
{
    /// <summary>
    /// Maintenance status of a game by policy.
    /// </summary>
    public enum PolicyMaintenanceStatus
    {
    }
}
