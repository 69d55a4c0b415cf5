/*
 * Supplies each menu group's default menu items; Clear resets the provider.
 */
using Formula.Data.Menu;
using ZalvoMex.Models;
using System.Collections.Generic;

namespace ZalvoMex.Services
{
    public interface IMenuProvider
    {
        void Clear();

        IEnumerable<PurpleMenuItem> GetDefaultMenus(MenuGroup menuGroup);
    }
}
