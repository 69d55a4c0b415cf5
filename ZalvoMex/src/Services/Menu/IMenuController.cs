/*
 * Contract for reloading the menu configuration, for all groups or one, and for refreshing the
 * user's game menus.
 */
using ZalvoMex.Models;
using System.Threading.Tasks;
using Formula.Data.Menu;

namespace ZalvoMex.Services.Menu
{
    public interface IMenuController
    {
        Task ReloadConfigAsync(MenuGroup? menuGroup = null);
        void UpdateMyGameMenus();
    }
}
