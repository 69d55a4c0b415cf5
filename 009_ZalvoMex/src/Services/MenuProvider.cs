using Formula.Data.Menu;
using ZalvoMex.Models;
using System.Collections.Concurrent;
using System.Collections.Generic;

namespace ZalvoMex.Services
{
    /// <summary>
    /// Default menus are cached per group in a concurrent dictionary.
    /// </summary>
    public class MenuProvider : IMenuProvider
    {
        private readonly ConcurrentDictionary<MenuGroup, IEnumerable<PurpleMenuItem>> _defaultMenus;
    }
}
