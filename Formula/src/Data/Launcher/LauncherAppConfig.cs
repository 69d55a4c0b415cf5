namespace Formula.Data.Launcher
{
    /// <summary>
    /// Application configuration of the launcher.
    /// </summary>
    public class LauncherAppConfig
    {
    }
}
