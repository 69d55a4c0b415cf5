namespace Formula.Updaters.Data
{
    /// <summary>
    /// Mode the tiny updater patches a game in.
    /// </summary>
    public enum TinyUpdateMode
    {
    }
}
