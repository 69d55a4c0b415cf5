/*
 * Ties one module's menu item to its service status. On Initialize it drops any earlier
 * subscription and then, when the item is a module menu item and the pod has a context, copies
 * each ServiceStatus value into the item. Dispose ends the subscription.
 */
using Formula.Data.Game;
using Formula.Data.Modules;
using ZalvoMex.Handlers;
using ZalvoMex.Models;
using ZalvoMex.Services.GameJobs;
using Splat;
using System;
using System.Reactive.Linq;
using ReactiveUI;
using ZalvoMex.Managers;
using ZalvoMex.Services.Menu;

namespace ZalvoMex.Services.Modules
{
    public class ModuleServiceMenuStatusHandler : IMenuStatusHandler
    {
        private IDisposable _disposable;
        private PurpleModuleMenuItem _purpleModuleMenuItem;

        private readonly ModulePods _modulePod;

        public ModuleServiceMenuStatusHandler(ModulePods modulePod)
        {
            _modulePod = modulePod;
        }

        /// <summary>
        /// The module's menu item shows the status of the module's context, while the module is
        /// configured.
        /// </summary>
        public virtual void Initialize(PurpleBadgedMenuItem menuItem)
        {
            // Disposed first so initializing again with another item stops the old item's updates.
            _disposable?.Dispose();
            _purpleModuleMenuItem = menuItem as PurpleModuleMenuItem;
            var context = Locator.Current.GetService<IModuleServiceContextManager>().Get(_modulePod);
            if (_purpleModuleMenuItem == null || context == null)
                return;

            // WhenAnyValue also delivers the current status at once, so the item is correct before
            // the first change.
            _disposable = context.WhenAnyValue(x => x.ServiceStatus).Subscribe(status => _purpleModuleMenuItem.ModuleServiceStatus = status);
        }

        public virtual void Dispose() => _disposable?.Dispose();
    }
}
