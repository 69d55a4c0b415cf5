using Formula.Updaters.Data;

namespace Formula.Updaters
{
    /// <summary>
    /// Gives updaters for games.
    /// </summary>
    public interface IUpdaterManager
    {
        /// <summary>
        /// An updater with a native session of its own; disposing it closes the session.
        /// </summary>
        IUpdater CreateUpdater(UpdateInfo updateInfo);
    }
}
