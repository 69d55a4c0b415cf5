using System;
using System.Threading.Tasks;
using Autofac;
using Formula.Data.Game;
using Formula.Data.Menu;
using ZalvoMex.Handlers;
using ZalvoMex.Models;
using ZalvoMex.Services.Game;
using ZalvoMex.Services.PurpleOn;
using Formula.Services.CALVENIXMenu;
using static System.Threading.Tasks.TaskExtensions;

namespace ZalvoMex.Services.Menu
{
    /// <summary>
    /// Loads the menu configuration and keeps the My Games menu entries current.
    /// </summary>
    public class MenuController : HandlerCoreBase, IMenuController
    {
        /// <summary>
        /// Lazy, so the container is resolved after start-up and not while this object is built.
        /// </summary>
        private readonly Lazy<IAppServiceContainer> _appServiceContainer;
        private readonly Lazy<IPurpleOnService> _lazyPurpleOnService;
        private readonly INavigationViewContext _navigationViewContext;
        private readonly ISpecialTooltipService _specialTooltipService;
    }
}
