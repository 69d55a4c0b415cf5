namespace ZalvoMex.Services.GameJobs
{
    /// <summary>
    /// Options for one uninstall job, read-only once the context is built.
    /// </summary>
    public class GameUninstallContext : GameJobContext
    {
        private readonly bool _isForceUninstall;
        /// <summary>
        /// Files matching this pattern are left in place when the game is removed.
        /// </summary>
        private readonly string _keepFilePattern;
    }
}
