/*
 * Recomputes an update-centre menu item's badge from the context supplier's list on every
 * collection change. Calling Initialize again replaces the earlier subscription, and Dispose ends
 * the current one.
 */
using System;
using System.Linq;
using System.Reactive;
using System.Reactive.Linq;
using Formula.Infrastructure.ApplicationInsights;
using ZalvoMex.Behaviours;
using ZalvoMex.Events;
using ZalvoMex.Handlers;
using ZalvoMex.Models;
using ZalvoMex.Services.Update;
using ZalvoMex.ViewModels.Bases;

namespace ZalvoMex.Services.UpdateCenter
{
    /// <summary>
    /// Keeps the update centre menu item in step with update contexts; the disposable ends that
    /// subscription.
    /// </summary>
    public class UpdateCenterMenuStatusHandler : IMenuStatusHandler
    {
        private IUpdateCenterContextSupplier _updateCenterContextSupplier;

        private UpdateCenterMenuItem _updateCenterMenuItem;

        private IDisposable _disposable;

        public UpdateCenterMenuStatusHandler(IUpdateCenterContextSupplier updateCenterContextSupplier)
        {
            _updateCenterContextSupplier = updateCenterContextSupplier;
        }

        /// <summary>
        /// The item counts the update contexts and shows an error while one of them has failed.
        /// </summary>
        public void Initialize(PurpleBadgedMenuItem menuItem)
        {
            // Drops the subscription from any earlier Initialize, so one handler never has two
            // subscriptions writing to items.
            _disposable?.Dispose();
            _updateCenterMenuItem = menuItem as UpdateCenterMenuItem;
            // A menu item of another type leaves the handler with no live subscription, because
            // the old one is already disposed.
            if (_updateCenterMenuItem == null)
                return;

            // StartWith gives one tick before any event, so the badge matches the list at
            // Initialize instead of waiting for the first change.
            _disposable = Observable.FromEventPattern<EventArgs>(x => _updateCenterContextSupplier.UpdateContextCollectionChanged += x,
                                                                 x => _updateCenterContextSupplier.UpdateContextCollectionChanged -= x)
                                    .Select(_ => Unit.Default).StartWith(Unit.Default).Subscribe(_ =>
                                    {
                                        var contexts = _updateCenterContextSupplier.UpdateContextList;
                                        _updateCenterMenuItem.Count = contexts.Count;
                                        // Error outranks Working. Three contexts with one
                                        // LastErrorHandler set give count 3 and Error, two with
                                        // none set give Working, and an empty list gives count 0
                                        // and None.
                                        _updateCenterMenuItem.UpdateTaskStatus = contexts.Any(x => x.LastErrorHandler != null) ? UpdateTaskStatus.Error
                                            : contexts.Count > 0 ? UpdateTaskStatus.Working : UpdateTaskStatus.None;
                                    });
        }

        public void Dispose() => _disposable?.Dispose();
    }
}
