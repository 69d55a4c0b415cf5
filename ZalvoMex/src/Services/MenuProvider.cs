using Formula.Core.IoC;
using Formula.Data.Menu;
using Formula.Data.Models;
using Formula.Data.Modules;
using ZalvoMex.Models;
using Purple.Services.Menu.Constants;
using System;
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
        /// The group's menus of MenuConfig.json, read once until Clear, each leading to the type its entry names. A module's
        /// menu (its id the module's name) is a module menu item, the update center's an update center menu item, which their
        /// status handlers follow.
        /// </summary>
        public IEnumerable<PurpleMenuItem> GetDefaultMenus(MenuGroup menuGroup) => _defaultMenus.GetOrAdd(menuGroup, group =>
        {
            IoC.Resolve<IFileConfigurationService>().UpdateMenuConfig(default(ServiceRegion), out var menuConfig);
            return (menuConfig?.Menus ?? new MenuItemConfig[0])
                   .Where(x => x.MenuGroup == group)
                   .Select(x =>
                   {
                       var menu = x.Id == MenuIds.UpdateCenter ? new UpdateCenterMenuItem()
                                  : !Enum.TryParse(x.Id, out ModulePods modulePod) ? new PurpleBadgedMenuItem()
                                  : modulePod == ModulePods.PurpleOn ? new PurpleOnMenuItem() : new PurpleModuleMenuItem();
                       menu.Id = x.Id;
                       menu.LabelId = x.LabelId;
                       menu.Uri = x.Uri;
                       menu.MenuGroup = x.MenuGroup;
                       menu.SubGroup = x.SubGroup;
                       menu.Type = x.Type;
                       menu.IsEnable = true;
                       return menu;
                   })
                   .ToList<PurpleMenuItem>();
        });
    }
}
