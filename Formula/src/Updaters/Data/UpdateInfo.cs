namespace Formula.Updaters.Data
{
    /// <summary>
    /// Update information of a game.
    /// </summary>
    public class UpdateInfo
    {
    }
}
