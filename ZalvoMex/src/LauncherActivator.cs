namespace ZalvoMex
{
    /// <summary>
    /// Activates the launcher; ILauncherActivatorFactory hands out a fresh one per call.
    /// </summary>
    public class LauncherActivator
    {
    }
}
