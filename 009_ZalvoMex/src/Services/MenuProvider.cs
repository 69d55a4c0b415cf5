using Formula.Core.IoC;
using Formula.Data.Menu;
using Formula.Data.Models;
using ZalvoMex.Models;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;

namespace ZalvoMex.Services
{
    /// <summary>
    /// Default menus are cached per group in a concurrent dictionary.
    /// </summary>
    public class MenuProvider : IMenuProvider
    {
        private readonly ConcurrentDictionary<MenuGroup, IEnumerable<PurpleMenuItem>> _defaultMenus = new ConcurrentDictionary<MenuGroup, IEnumerable<PurpleMenuItem>>();

        public void Clear() => _defaultMenus.Clear();

        /// <summary>
        /// The group's menus of MenuConfig.json, read once until Clear.
        /// </summary>
        public IEnumerable<PurpleMenuItem> GetDefaultMenus(MenuGroup menuGroup) => _defaultMenus.GetOrAdd(menuGroup, group =>
        {
            IoC.Resolve<IFileConfigurationService>().UpdateMenuConfig(default(ServiceRegion), out var menuConfig);
            return (menuConfig?.Menus ?? new MenuItemConfig[0])
                   .Where(x => x.MenuGroup == group)
                   .Select(x => new PurpleBadgedMenuItem { Id = x.Id, LabelId = x.LabelId, Uri = x.Uri, MenuGroup = x.MenuGroup, SubGroup = x.SubGroup, IsEnable = true })
                   .ToList<PurpleMenuItem>();
        });
    }
}
