using Formula.Core;
using Formula.Core.Types;
using Formula.Data.Models;
using Formula.Helper;
using ZalvoMex.Handlers;
using ZalvoMex.Models;
using ZalvoMex.PolicyValidator;
using ZalvoMex.Properties;
using ZalvoMex.Services.Experimental;
using Splat;
using System;
using ZalvoMex.Features;
using ZalvoMex.Services.GameJobs;
using MyRoles = Formula.Domain.MyRoles;
using ZalvoMex.Services.Game;
using Formula.Data.Game;
using Formula.Data.GameServices;
using ZalvoMex.Events;
using ZalvoMex.Services.Game.Options;
using ZalvoMex.Services.Modules;
using ZalvoMex.Services.Presenters;
using ZalvoMex.Services.UpdateCenter;
using ZalvoMex.Services.UpdateSystem;
using ZalvoMex.Services.SelfUpdate;
using ZalvoMex.Services.Agent;
using Formula.Data.Game.GameControl;
using Formula.Services.Log.Handlers;
using Formula.Services.Log.Models;

namespace ZalvoMex.Services.PurpleOn
{
    /// <summary>
    /// Shows the companion menu item with a status that follows the context.
    /// </summary>
    public class PurpleOnMenuStatusHandler : ModuleServiceMenuStatusHandler, IMenuStatusHandler
    {
        #region Private Properties
        /// <summary>
        /// Subscription kept here so it can be disposed later.
        /// </summary>
        private IDisposable _disposable;
        private PurpleOnContext _purpleOnContext;
        private PurpleOnMenuItem _purpleOnMenuItem;


        #endregion
    }
}
