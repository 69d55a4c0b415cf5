namespace ZalvoMex
{
    /// <summary>
    /// Abstraction for making launcher activators, so callers get a fresh LauncherActivator without
    /// building it themselves.
    /// </summary>
    public interface ILauncherActivatorFactory
    {
        /// <summary>
        ///     Creates a new instance of LauncherActivator.
        /// </summary>
        LauncherActivator Create();
    }
}
