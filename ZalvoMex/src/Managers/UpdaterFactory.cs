/*
 * Creates game updaters through the ITinyUpdaterManager registered with Splat and logs each
 * request.
 */
using System;
using Formula.Core;
using Formula.Core.Helpers;
using Formula.Services.Log.Handlers;
using Formula.Storage;
using Formula.Updaters;
using Formula.Updaters.Data;
using Splat;
using ZalvoMex.Models;
using ZalvoMex.Services;

namespace ZalvoMex.Managers
{
    public class UpdaterFactory
    {
        private readonly Lazy<ITinyUpdaterManager> _lazyTinyUpdaterManager = null;
        private readonly Lazy<ILogHandler> _lazyLogHandler = null;

        public UpdaterFactory()
        {
            // Both services are resolved from Locator on first use, so the factory can be built
            // before they are registered. They must be registered before the first Create.
            _lazyTinyUpdaterManager = new Lazy<ITinyUpdaterManager>(() => Locator.Current.GetService<ITinyUpdaterManager>());
            _lazyLogHandler = new Lazy<ILogHandler>(() => Locator.Current.GetService<ILogHandler>());
        }

        /// <summary>
        /// An updater for the game with a native session of its own; disposing it closes the session.
        /// </summary>
        public IUpdater Create(UpdateInfo updateInfo)
        {
            // Logs the game id and the target directory before the updater exists.
            _lazyLogHandler.Value.Debug($"[UpdaterFactory] updater for {updateInfo.GameId} in {updateInfo.TargetDirectory}");
            return _lazyTinyUpdaterManager.Value.CreateUpdater(updateInfo);
        }
    }
}
