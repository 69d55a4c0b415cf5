using System;
using System.Threading.Tasks;
using Formula.Data.Menu;

namespace ZalvoMex.Services.Menu
{
    /// <summary>
    /// Saves and loads the menu layout state.
    /// </summary>
    public interface IMenuStorageService
    {
        Task SaveMenuSubGroupExpansionAsync(MenuSubGroup menuSubGroup, bool isExpand);
        /// <summary>
        /// Returns the saved expansion state of the sub-group.
        /// </summary>
        Task<bool> LoadMenuSubGroupExpansionAsync(MenuSubGroup menuSubGroup);
        Task SaveGnbOpenedAsync(bool isOpened);
        /// <summary>
        /// Returns the saved open or closed state of the navigation bar.
        /// </summary>
        Task<bool> LoadGnbOpenedAsync();

        /// <summary>
        /// Keeps when the user last read the posts under the menu.
        /// </summary>
        Task SaveNewPostReadTimeAsync(string menuId, DateTime readTime);

        /// <summary>
        /// When the user last read the posts under the menu; the earliest time if never.
        /// </summary>
        Task<DateTime> LoadNewPostReadTimeAsync(string menuId);
    }
}
