/*
 * Picks the navigation menu to show by default and stores it. SetDefaultMenu works the menu out
 * and keeps it, and GetDefaultMenu only returns what was kept. GetDefaultMenu therefore gives null
 * before SetDefaultMenu has run, or when the navigation context had no menu.
 */
using System.Linq;
using ZalvoMex.Managers;
using ZalvoMex.Models;
using ZalvoMex.Services.Game;

namespace ZalvoMex.Services.Menu
{
    /// <summary> 기본 메뉴를 관리하는 일을 합니다. </summary>
    public partial class DefaultMenuHandler : IDefaultMenuHandler
    {
        /// <summary>
        /// Key of the all-games badged menu, used when no purchased game is both known and
        /// installed.
        /// </summary>
        private const string AppGroupCodeAll = "all";

        private readonly IGameChecker _gameChecker;
        private readonly IGameInfoManager _gameInfoManager;
        private readonly IMyGameService _myGameService;
        private readonly INavigationViewContext _navigationViewContext;
        private NavigationBarMenu _defaultMenu;

        public DefaultMenuHandler(IGameChecker gameChecker, IGameInfoManager gameInfoManager, IMyGameService myGameService, INavigationViewContext navigationViewContext)
        {
            _gameChecker = gameChecker;
            _gameInfoManager = gameInfoManager;
            _myGameService = myGameService;
            _navigationViewContext = navigationViewContext;
        }

        /// <summary>
        /// The menu of the first purchased game that is installed, else the menu of all games.
        /// </summary>
        public void SetDefaultMenu()
        {
            // Purchases without game data are skipped, and the first installed one in
            // PurchaseGames order is chosen.
            var gameInfo = _myGameService.PurchaseGames.Select(x => x.GameDataInfo).FirstOrDefault(x => x != null && _gameChecker.CheckInstallation(x));
            var menu = gameInfo == null ? _navigationViewContext.GetBadgedMenu(AppGroupCodeAll) : _navigationViewContext.GetGameMenu(gameInfo.GroupId);
            // The found menu is wrapped in a new NavigationBarMenu, and a missing menu leaves the
            // default as null.
            _defaultMenu = menu == null ? null : new NavigationBarMenu(menu);
        }

        public NavigationBarMenu GetDefaultMenu() => _defaultMenu;
    }
}
