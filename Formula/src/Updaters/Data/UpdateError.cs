namespace Formula.Updaters.Data
{
    /// <summary>
    /// Error of an update.
    /// </summary>
    public enum UpdateError
    {
    }
}
