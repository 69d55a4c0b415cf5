using System;
using Formula.Core.Extensions;
using Formula.Core.Handlers;
using Formula.Data.Game.GameFile;
using Formula.Data.Models;
using Formula.Helper;
using Formula.Services.Log.Handlers;
using Formula.Updaters;
using Formula.Updaters.Data;
using Formula.Updaters.Events;
using ZalvoMex.AppSetting;
using ZalvoMex.Infrastructure.AppUpgrader;
using ZalvoMex.Managers;
using ZalvoMex.Models;
using ZalvoMex.Models.Manifest;
using ZalvoMex.Properties;
using ZalvoMex.Services.Agent;
using ZalvoMex.Utils;
using ZalvoMex.Utils.Manifest;
using ZalvoMex.ViewModels.GamePlays;
using FormulaHelpers = Formula.Helper.Helpers;
using Formula.Data.Game;
using ZalvoMex.Services.Encryption;
using ZalvoMex.Views;

namespace ZalvoMex.Services.SelfUpdate
{
    /// <summary>
    /// Drives the updater for the launcher and passes its events on.
    /// </summary>
    public class SelfUpdateProcessor
    {
        #region Private Fields
        private readonly Formula.Core.Handlers.ICorePropertyHandler _corePropertyHandler;
        private readonly ILogHandler _logHandler;
        private readonly IUpdaterManager _updaterManager;
        private Formula.Data.Game.GameInfo _gameInfo;
        private IUpdater _updater;
        /// <summary>
        /// Kept so the handler can be detached from the updater.
        /// </summary>
        private EventHandler<UpdaterEventArgs> _updaterEventHandler;
        #endregion
    }
}
