/*
 * Wraps one updater from the updater manager. Start closes any earlier updater, builds a new one
 * from the game's update info but aimed at the given directory, passes its events on through
 * UpdaterEvent, and starts it. Stop asks the current updater to stop, and Close unhooks and
 * disposes it, so only one updater is held at a time.
 */
using System;
using Formula.Core.Extensions;
using Formula.Core.Handlers;
using Formula.Data.Models;
using Formula.Services.Log.Handlers;
using Formula.Updaters;
using Formula.Updaters.Data;
using Formula.Updaters.Events;
using ZalvoMex.Managers;
using ZalvoMex.Models;
using ZalvoMex.Properties;
using ZalvoMex.Services.Agent;
using Formula.Data.Game;
using ZalvoMex.Views;

namespace ZalvoMex.Services.SelfUpdate
{
    public class SelfUpdateProcessor
    {
        #region Private Fields
        private readonly Formula.Core.Handlers.ICorePropertyHandler _corePropertyHandler;
        private readonly ILogHandler _logHandler;
        private readonly IUpdaterManager _updaterManager;
        private Formula.Data.Game.GameInfo _gameInfo;
        private IUpdater _updater;
        /// <summary>
        /// Kept so Close can unsubscribe the same delegate; a fresh lambda would not match it.
        /// </summary>
        private EventHandler<UpdaterEventArgs> _updaterEventHandler;
        #endregion

        public SelfUpdateProcessor(Formula.Core.Handlers.ICorePropertyHandler corePropertyHandler, ILogHandler logHandler, IUpdaterManager updaterManager)
        {
            _corePropertyHandler = corePropertyHandler;
            _logHandler = logHandler;
            _updaterManager = updaterManager;
        }

        /// <summary>
        /// The updater's events, from Start until Close.
        /// </summary>
        public event EventHandler<UpdaterEventArgs> UpdaterEvent;

        /// <summary>
        /// Updates the launcher's files in targetDirectory from the launcher's update server.
        /// </summary>
        public bool Start(Formula.Data.Game.GameInfo gameInfo, string targetDirectory)
        {
            Close();
            _gameInfo = gameInfo;
            var updateInfo = _gameInfo.UpdateInfo;
            // Only the address, ids and signed URL are copied; the target directory is swapped for
            // the given one.
            _updater = _updaterManager.CreateUpdater(new UpdateInfo
            {
                Address = updateInfo.Address, GameId = updateInfo.GameId, CompanyId = updateInfo.CompanyId, SignedUrl = updateInfo.SignedUrl, TargetDirectory = targetDirectory
            });
            // Re-raised with this processor, not the updater, as sender.
            _updaterEventHandler = (sender, e) => UpdaterEvent?.Invoke(this, e);
            _updater.UpdaterEvent += _updaterEventHandler;
            // The handler may be null; the flow id then logs as empty.
            _logHandler.Debug($"[SelfUpdateProcessor] {updateInfo.GameId} updates into {targetDirectory} (flow {_corePropertyHandler?.UserFlowSessionId})");
            return _updater.Start();
        }

        /// <summary>
        /// False when no updater is held.
        /// </summary>
        public bool Stop() => _updater?.Stop() ?? false;

        /// <summary>
        /// Detaches from the updater and releases it.
        /// </summary>
        public void Close()
        {
            if (_updater == null)
            {
                return;
            }

            _updater.UpdaterEvent -= _updaterEventHandler;
            _updater.Dispose();
            // Nulled so that a second Close does nothing and Stop returns false.
            _updater = null;
        }
    }
}
