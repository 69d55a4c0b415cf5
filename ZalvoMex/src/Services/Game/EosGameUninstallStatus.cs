namespace ZalvoMex.Services.Game
{
    /// <summary>
    /// The steps of removing the games whose service has ended, as the uninstall view shows them.
    /// </summary>
    public enum EosGameUninstallStatus
    {
        Uninstallable,
        Uninstalling,
        Error
    }
}
