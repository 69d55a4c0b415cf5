using System;
using Formula.Data.Game;
using Formula.Services.Log.Handlers;
using Formula.Updaters;
using Splat;

namespace ZalvoMex.Managers
{
    // Formula.Updaters' session class; outside this namespace the name is 007's namespace TinyUpdater.
    using TinyUpdater = Formula.Updaters.TinyUpdater;

    /// <summary>
    /// Every dependency here is Lazy. Nothing is constructed until this factory first reads Value,
    /// so these managers can be built in any order.
    /// </summary>
    public class UpdaterManagerFactory
    {
        private readonly Lazy<IManagerReloadHandler> _lazyManagerReloadHandler;
        private readonly Lazy<IManager<TinyUpdater>> _lazyTinyUpdaterManager;
        private readonly Lazy<IPurpleDataManager> _lazyPurpleDataManager;
        /// <summary>
        /// The log handler is Lazy too, so logging is not available until something reads Value.
        /// </summary>
        private readonly Lazy<ILogHandler> _lazyLogHandler;

        public UpdaterManagerFactory()
        {
            _lazyManagerReloadHandler = new Lazy<IManagerReloadHandler>(() => Locator.Current.GetService<IManagerReloadHandler>());
            _lazyTinyUpdaterManager = new Lazy<IManager<TinyUpdater>>(() => Locator.Current.GetService<IManager<TinyUpdater>>());
            _lazyPurpleDataManager = new Lazy<IPurpleDataManager>(() => Locator.Current.GetService<IPurpleDataManager>());
            _lazyLogHandler = new Lazy<ILogHandler>(() => Locator.Current.GetService<ILogHandler>());
        }

        /// <summary>
        /// Makes the updater manager, whose queries on a game run on that game's session, and
        /// registers an initializer, so that a reload closes the sessions.
        /// </summary>
        public ITinyUpdaterManager Create()
        {
            _lazyManagerReloadHandler.Value.Add(new ManagerInitializer<UpdaterManagerFactory>(this, factory => factory.CloseSessions()));
            return new TinyUpdaterManager(gameId => _lazyTinyUpdaterManager.Value.Get(gameId));
        }

        /// <summary>
        /// The next query on a game opens a new session.
        /// </summary>
        private void CloseSessions()
        {
            foreach (var tinyUpdater in _lazyTinyUpdaterManager.Value.RemoveAll())
            {
                tinyUpdater.Dispose();
            }

            _lazyLogHandler.Value.Debug("[UpdaterManagerFactory] updater sessions closed");
        }
    }
}
