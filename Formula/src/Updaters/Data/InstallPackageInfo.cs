namespace Formula.Updaters.Data
{
    /// <summary>
    /// Install package of a game.
    /// </summary>
    public class InstallPackageInfo
    {
    }
}
