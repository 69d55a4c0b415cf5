/*
 * A module menu handler for the PurpleOn module that also copies the PurpleOn context's Status
 * onto its menu item. Initialize runs the base setup, then subscribes to the context's Status, and
 * Dispose releases both.
 */
using Formula.Core;
using Formula.Core.Types;
using Formula.Data.Models;
using ZalvoMex.Handlers;
using ZalvoMex.Models;
using ZalvoMex.PolicyValidator;
using ZalvoMex.Properties;
using Splat;
using System;
using ZalvoMex.Services.GameJobs;
using ZalvoMex.Services.Game;
using Formula.Data.Game;
using Formula.Data.GameServices;
using ZalvoMex.Events;
using ZalvoMex.Services.Modules;
using ZalvoMex.Services.Presenters;
using ZalvoMex.Services.UpdateCenter;
using ZalvoMex.Services.UpdateSystem;
using ZalvoMex.Services.SelfUpdate;
using ZalvoMex.Services.Agent;
using Formula.Services.Log.Handlers;
using Formula.Services.Log.Models;
using ReactiveUI;

namespace ZalvoMex.Services.PurpleOn
{
    public class PurpleOnMenuStatusHandler : ModuleServiceMenuStatusHandler, IMenuStatusHandler
    {
        #region Private Properties
        /// <summary>
        /// The Status subscription; replaced on each Initialize, released by Dispose.
        /// </summary>
        private IDisposable _disposable;
        private PurpleOnContext _purpleOnContext;
        /// <summary>
        /// Null when the given item is not a PurpleOnMenuItem, and then no status is copied.
        /// </summary>
        private PurpleOnMenuItem _purpleOnMenuItem;


        #endregion

        public PurpleOnMenuStatusHandler(PurpleOnContext purpleOnContext)
            : base(Formula.Data.Modules.ModulePods.PurpleOn)
        {
            _purpleOnContext = purpleOnContext;
        }

        /// <summary>
        /// Besides the module's status, the item shows the status of the link to the overlay agent.
        /// </summary>
        public override void Initialize(PurpleBadgedMenuItem menuItem)
        {
            base.Initialize(menuItem);
            // Dropping the earlier subscription keeps a second Initialize from leaving two
            // subscriptions writing to items.
            _disposable?.Dispose();
            _purpleOnMenuItem = menuItem as PurpleOnMenuItem;
            // WhenAnyValue pushes the current Status at once and then each change, so the item is
            // right from the start.
            if (_purpleOnMenuItem != null)
                _disposable = _purpleOnContext.WhenAnyValue(x => x.Status).Subscribe(status => _purpleOnMenuItem.PurpleOnStatus = status);
        }

        public override void Dispose()
        {
            base.Dispose();
            _disposable?.Dispose();
        }
    }
}
