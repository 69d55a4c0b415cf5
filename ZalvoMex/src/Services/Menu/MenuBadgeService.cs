using ZalvoMex.Events;
using ZalvoMex.Models;
using ZalvoMex.Services.Agent;
using ZalvoMex.Services.Game;
using ZalvoMex.Services.PurpleOn;
using Splat;
using System.Reactive.Linq;
using System.Threading.Tasks;
using Purple.Services.Menu.Constants;

namespace ZalvoMex.Services.Menu
{
    /// <summary>
    /// Updates badge counts on the navigation view context.
    /// </summary>
    public class MenuBadgeService : IMenuBadgeService
    {
        private readonly INavigationViewContext _navigationViewContext;

        public MenuBadgeService(INavigationViewContext navigationViewContext)
        {
            _navigationViewContext = navigationViewContext;
        }

        /// <summary>
        /// Asks the talk module for its token; its answer brings the alarm count to SetTalkMenuBadge.
        /// </summary>
        public Task LoadTalkMenuBadgeAsync() => Locator.Current.GetService<IPurpleBoxService>().SendPurpleTalkTokenAsync();

        public void SetTalkMenuBadge(int alarmCount) => SetCount(MenuIds.Talk, alarmCount);

        /// <summary>
        /// The games in development menu counts the games listed under it.
        /// </summary>
        public void UpdateDevelopmentGamesMenuCount() => SetCount(MenuIds.GamesInDevelopment, _navigationViewContext.GamesInDevelopmentMenus.Count);

        public void ClearBadge(PurpleBadgedMenuItem badgedMenuItem) => badgedMenuItem.Count = 0;

        private void SetCount(string menuId, int count)
        {
            var menu = _navigationViewContext.GetBadgedMenu(menuId);
            if (menu != null)
                menu.Count = count;
        }
    }
}
