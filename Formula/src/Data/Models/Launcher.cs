namespace Formula.Data.Models
{
    /// <summary>
    /// The launcher data kept for one game id (IPurpleDataManager.GetLauncher).
    /// </summary>
    public class Launcher
    {
    }
}
