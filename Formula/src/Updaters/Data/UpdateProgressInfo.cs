namespace Formula.Updaters.Data
{
    /// <summary>
    /// Progress of an update.
    /// </summary>
    public class UpdateProgressInfo
    {
    }
}
