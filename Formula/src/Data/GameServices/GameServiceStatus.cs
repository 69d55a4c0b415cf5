namespace Formula.Data.GameServices
{
    /// <summary>
    /// Service status of a game (installing, updating, playable, ...).
    /// </summary>
    public enum GameServiceStatus
    {
        None,
        NotInstalled,
        Installing,
        Installed,
        Updating,
        CheckingFiles,
        Uninstalling,
    }
}
