using System;
using System.Threading.Tasks;
using Formula.Data.Game;
using Formula.Data.Menu;
using ZalvoMex.Handlers;
using ZalvoMex.Models;
using ZalvoMex.Services.Game;
using ZalvoMex.Services.PurpleOn;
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

        public MenuController(Lazy<IAppServiceContainer> appServiceContainer, Lazy<IPurpleOnService> lazyPurpleOnService, INavigationViewContext navigationViewContext,
                              ISpecialTooltipService specialTooltipService)
        {
            _appServiceContainer = appServiceContainer;
            _lazyPurpleOnService = lazyPurpleOnService;
            _navigationViewContext = navigationViewContext;
            _specialTooltipService = specialTooltipService;
        }

        /// <summary>
        /// The special tooltip comes again from the launcher content; all groups read their menus from the
        /// configuration again, one group lists its menus again.
        /// </summary>
        public async Task ReloadConfigAsync(MenuGroup? menuGroup = null)
        {
            _specialTooltipService.UpdateSpecialTooltipInfo(await _appServiceContainer.Value.PurpleConsoleContentService.GetSpecialTooltipAsync());
            if (menuGroup == null)
                _navigationViewContext.Clear();
            else
                _navigationViewContext.UpdateCollection(menuGroup.Value);
        }

        /// <summary>
        /// The installed and in-development game menus follow the user's games, and PurpleOn the games it supports.
        /// </summary>
        public void UpdateMyGameMenus()
        {
            _navigationViewContext.UpdateCollection(MenuGroup.Game);
            _lazyPurpleOnService.Value.UpdateSupportPurpleOnGames();
        }
    }
}
