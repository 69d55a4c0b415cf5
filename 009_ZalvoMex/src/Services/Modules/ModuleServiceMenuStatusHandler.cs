using Formula.Data.Game;
using Formula.Data.Modules;
using ZalvoMex.Common.Collection;
using ZalvoMex.Constants;
using ZalvoMex.Handlers;
using ZalvoMex.Models;
using ZalvoMex.Services.GameJobs;
using Splat;
using System;
using System.Reactive.Linq;
using ZalvoMex.Managers;
using ZalvoMex.Services.Menu;
using Formula.Services.CALVENIXMenu;
using Formula.Services.CALVENIXMenu.Events;
using static Formula.Core.Constants.PurpleCoreConstants;

namespace ZalvoMex.Services.Modules
{
    /// <summary>
    /// Keeps one module's menu item in step with its service status.
    /// </summary>
    public class ModuleServiceMenuStatusHandler : IMenuStatusHandler
    {
        /// <summary>
        /// Subscription to status changes; dispose it to stop the updates.
        /// </summary>
        private IDisposable _disposable;
        private PurpleModuleMenuItem _purpleModuleMenuItem;

        /// <summary>
        /// Module whose menu item this handler drives.
        /// </summary>
        private readonly ModulePods _modulePod;
    }
}
