namespace Formula.Updaters.Data
{
    /// <summary>
    /// Mode the tiny updater patches a game in.
    /// </summary>
    public enum TinyUpdateMode
    {
        /// <summary>
        /// An installed version is brought to the target version: only the files that differ come down.
        /// </summary>
        Patch = 0,

        /// <summary>
        /// Nothing is installed yet, or a direct update was forced.
        /// </summary>
        Install = 1,
    }
}
