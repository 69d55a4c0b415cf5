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
    }
}
