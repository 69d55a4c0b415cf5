/*
 * Keeps the navigation state behind the bars: one current NavigationBarMenu per bar, a current
 * setting menu, and observable lists that views bind to. Each group's menu items are stored in the
 * menu manager under the group's name and seeded from the menu provider's defaults on first read,
 * and every lookup by id, game code or group runs over those stored lists. SetCurrentMenu is the
 * path for selecting a menu: it sets the bar for the item's group and then fires
 * CurrentMenuChanged. AddOrUpdateGameMenu and Clear rewrite the stored menus and then refill the
 * lists through UpdateCollection. Property setters raise ReactiveUI change notifications.
 */
using DynamicData;
using DynamicData.Binding;
using Formula.Data.Game;
using Formula.Data.Menu;
using Formula.Infrastructure.LogD.Enums;
using ZalvoMex.Events;
using ZalvoMex.Managers;
using ZalvoMex.Models;
using ReactiveUI;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using Purple.Services.Menu.Constants;
using ZalvoMex.Services.Game;

namespace ZalvoMex.Services
{
    public class NavigationViewContext : ReactiveObject, INotifyPropertyChanged, IReactiveObject, INotifyPropertyChanging, Splat.IEnableLogger, INavigationViewContext
    {
        /// <summary>
        /// Its Value is read only in UpdateCollection for the Game group, so the game service is
        /// resolved the first time the game lists are refilled.
        /// </summary>
        private readonly Lazy<ZalvoMex.Services.Game.IMyGameService> _lazyMyGameService;
        /// <summary>
        /// Holds each group's menu list under MenuGroup.ToString(); GetGroupMenus seeds a missing
        /// key with the provider's defaults.
        /// </summary>
        private readonly ZalvoMex.Managers.IManager<System.Collections.Generic.IEnumerable<ZalvoMex.Models.PurpleMenuItem>> _menuManager;
        private readonly IMenuProvider _menuProvider;
        private ZalvoMex.Models.NavigationBarMenu _currentMainMenu;
        private ZalvoMex.Models.NavigationBarMenu _currentHideMenu;
        private ZalvoMex.Models.NavigationBarMenu _currentGameMenu;
        private ZalvoMex.Models.PurpleMenuItem _currentSettingMenu;
        private ZalvoMex.Models.NavigationBarMenu _currentTopMenu;
        /// <summary>
        /// These three lists are never replaced, only refilled with Load, so bindings keep the same
        /// collection instance.
        /// </summary>
        private DynamicData.Binding.IObservableCollection<ZalvoMex.Models.PurpleBadgedMenuItem> _installedGameMenus;
        private bool _isAdornerVisible;
        private DynamicData.Binding.IObservableCollection<ZalvoMex.Models.PurpleBadgedMenuItem> _myServiceMenus;
        private DynamicData.Binding.IObservableCollection<ZalvoMex.Models.PurpleBadgedMenuItem> _gamesInDevelopmentMenus;
        /// <summary>
        /// Each group holds the enabled Main-group menus of one sub group, refilled by
        /// UpdateCollection(MenuSubGroup).
        /// </summary>
        private readonly ZalvoMex.Models.PurpleMenuGroup _myGamesMenuGroup;
        private readonly ZalvoMex.Models.PurpleMenuGroup _contentsMenuGroup;
        private readonly ZalvoMex.Models.PurpleMenuGroup _purpleWorksMenuGroup;
        /// <summary>
        /// Backing delegate for CurrentMenuChanged; the event's explicit accessors combine handlers
        /// into it.
        /// </summary>
        private System.EventHandler<ZalvoMex.Events.MenuChangedEventArgs> _currentMenuChanged;

        /// <summary>
        /// All lists and the three sub-group groups start empty, and nothing fills them until an
        /// UpdateCollection call.
        /// </summary>
        public NavigationViewContext(Lazy<IMyGameService> lazyMyGameService, IManager<IEnumerable<PurpleMenuItem>> menuManager, IMenuProvider menuProvider)
        {
            _lazyMyGameService = lazyMyGameService;
            _menuManager = menuManager;
            _menuProvider = menuProvider;
            _installedGameMenus = new ObservableCollectionExtended<PurpleBadgedMenuItem>();
            _gamesInDevelopmentMenus = new ObservableCollectionExtended<PurpleBadgedMenuItem>();
            _myServiceMenus = new ObservableCollectionExtended<PurpleBadgedMenuItem>();
            _myGamesMenuGroup = new PurpleMenuGroup(new ObservableCollectionExtended<PurpleBadgedMenuItem>());
            _contentsMenuGroup = new PurpleMenuGroup(new ObservableCollectionExtended<PurpleBadgedMenuItem>());
            _purpleWorksMenuGroup = new PurpleMenuGroup(new ObservableCollectionExtended<PurpleBadgedMenuItem>());
        }

        /// <summary>
        /// The four bar menus and the setting menu are set only inside this class;
        /// RaiseAndSetIfChanged notifies only when the stored value changes.
        /// </summary>
        public NavigationBarMenu CurrentTopMenu { get => _currentTopMenu; private set => this.RaiseAndSetIfChanged(ref _currentTopMenu, value); }

        public NavigationBarMenu CurrentMainMenu { get => _currentMainMenu; private set => this.RaiseAndSetIfChanged(ref _currentMainMenu, value); }

        public NavigationBarMenu CurrentGameMenu { get => _currentGameMenu; private set => this.RaiseAndSetIfChanged(ref _currentGameMenu, value); }

        public NavigationBarMenu CurrentHideMenu { get => _currentHideMenu; private set => this.RaiseAndSetIfChanged(ref _currentHideMenu, value); }

        public PurpleMenuItem CurrentSettingMenu { get => _currentSettingMenu; private set => this.RaiseAndSetIfChanged(ref _currentSettingMenu, value); }

        public PurpleMenuGroup MyGamesMenuGroup => _myGamesMenuGroup;

        public PurpleMenuGroup ContentsMenuGroup => _contentsMenuGroup;

        public PurpleMenuGroup PurpleWorksMenuGroup => _purpleWorksMenuGroup;

        public IObservableCollection<PurpleBadgedMenuItem> InstalledGameMenus => _installedGameMenus;

        public IObservableCollection<PurpleBadgedMenuItem> GamesInDevelopmentMenus => _gamesInDevelopmentMenus;

        public IObservableCollection<PurpleBadgedMenuItem> MyServiceMenus => _myServiceMenus;

        /// <summary>
        /// The only property a caller can set.
        /// </summary>
        public bool IsAdornerVisible { get => _isAdornerVisible; set => this.RaiseAndSetIfChanged(ref _isAdornerVisible, value); }

        public event EventHandler<MenuChangedEventArgs> CurrentMenuChanged { add => _currentMenuChanged += value; remove => _currentMenuChanged -= value; }

        public void ClearCurrentMenuAll()
        {
            // The chained assignment runs each property setter in turn, so each bar raises its own
            // change notification.
            CurrentTopMenu = CurrentMainMenu = CurrentGameMenu = CurrentHideMenu = null;
            CurrentSettingMenu = null;
        }

        /// <summary>
        /// Clears each bar whose current menu is this one.
        /// </summary>
        public void ClearCurrentMenu(PurpleBadgedMenuItem menu)
        {
            // Only the four bars are checked, so a matching setting menu stays as it is.
            foreach (var menuGroup in new[] { MenuGroup.Top, MenuGroup.Main, MenuGroup.Game, MenuGroup.Hide })
            {
                // Object.Equals tolerates an empty bar. If CurrentGameMenu's last item is the
                // given menu, only the game bar is cleared.
                if (Equals(GetCurrentMenu(menuGroup)?.LastMenuItem, menu))
                    SetCurrent(menuGroup, null);
            }
        }

        /// <summary>
        /// An unknown id, or an item that is not a badged menu, gives null, and the overload below
        /// then does nothing.
        /// </summary>
        public void SetCurrentMenu(string menuId, bool refresh = false) => SetCurrentMenu(GetBadgedMenu(menuId), refresh);

        /// <summary>
        /// The menu becomes the current one of its group's bar, and CurrentMenuChanged tells of it; a content
        /// address is where the menu's view shows.
        /// </summary>
        public void SetCurrentMenu(PurpleBadgedMenuItem menuItem, bool refresh = false, string contentUri = null, EntityButtonType entityButtonType = EntityButtonType.Unknown, bool reloadGameData = false)
        {
            if (menuItem == null)
                return;
            // The content address is written onto the item before the current check, so it changes
            // the item even when the menu is already current and no switch follows.
            if (contentUri != null)
                menuItem.DisplayUri = contentUri;
            // Without refresh, selecting a menu whose id is current on any bar or as the setting
            // menu does nothing and raises no event; with refresh a new bar menu is built and the
            // event fires again.
            if (!refresh && IsCurrentMenu(menuItem.Id))
                return;

            // The entity button type travels with the new bar menu, and the item's MenuGroup picks
            // which bar SetCurrent fills.
            var menu = new NavigationBarMenu(menuItem, entityButtonType);
            SetCurrent(menuItem.MenuGroup, menu);
            // Fires after the property is set, so handlers already see the new current menu.
            _currentMenuChanged?.Invoke(this, new MenuChangedEventArgs(menu));
        }

        /// <summary>
        /// A setting menu names a tab of the settings page: it becomes the current setting, and with openSetting the
        /// settings page shows again, on that tab.
        /// </summary>
        public void SetCurrentSettingMenu(string menuId, bool openSetting)
        {
            // An unknown id stores null here, because GetMenu finds no item of that id.
            CurrentSettingMenu = GetMenu(menuId);
            // refresh pushes the settings menu through SetCurrentMenu, with its event, even when
            // it is already current.
            if (openSetting)
                SetCurrentMenu(MenuIds.Setting, true);
        }

        /// <summary>
        /// The change-language view is the settings page on the tab of the setting menu of that id.
        /// </summary>
        public void OpenChangeLanguageView() => SetCurrentSettingMenu(MenuIds.ChangeLanguage, true);

        public void UpdateCollectionAll()
        {
            // Every group is passed, though only Game and MyService fill a list; every sub group
            // is passed, though only MyGames, Contents and PurpleWorks have a group to fill.
            foreach (MenuGroup menuGroup in Enum.GetValues(typeof(MenuGroup)))
                UpdateCollection(menuGroup);
            foreach (MenuSubGroup menuSubGroup in Enum.GetValues(typeof(MenuSubGroup)))
                UpdateCollection(menuSubGroup);
        }

        /// <summary>
        /// A group's menus: those added, else its default menus.
        /// </summary>
        public IEnumerable<PurpleMenuItem> GetGroupMenus(MenuGroup menuGroup) => _menuManager.GetOrAdd(menuGroup.ToString(), () => _menuProvider.GetDefaultMenus(menuGroup).ToList());

        /// <summary>
        /// OfType drops items of other types before the enabled filter; the provider's default
        /// menus all start enabled.
        /// </summary>
        public IEnumerable<T> GetEnabledGroupMenus<T>(MenuGroup menuGroup) where T : PurpleBadgedMenuItem => GetGroupMenus(menuGroup).OfType<T>().Where(x => x.IsEnable);

        /// <summary>
        /// Game menus are the Game group's items that are home menu items; GetGameMenu, both public
        /// GetGameMenus overloads and the list refills search only these.
        /// </summary>
        public IEnumerable<PurpleHomeMenuItem> GetAllGameMenus() => GetGroupMenus(MenuGroup.Game).OfType<PurpleHomeMenuItem>();

        /// <summary>
        /// Walks every MenuGroup in enum order and seeds any group not yet stored, so a lookup can
        /// fill the menu manager as a side effect.
        /// </summary>
        public IEnumerable<PurpleMenuItem> GetAll() => Enum.GetValues(typeof(MenuGroup)).Cast<MenuGroup>().SelectMany(GetGroupMenus);

        public IEnumerable<T> GetAll<T>() where T : PurpleMenuItem => GetAll().OfType<T>();

        /// <summary>
        /// Returns the first item with that id across groups in enum order, or null when none
        /// matches.
        /// </summary>
        public PurpleMenuItem GetMenu(string menuId) => GetAll().FirstOrDefault(x => x.Id == menuId);

        /// <summary>
        /// The as cast gives null rather than throwing when the item has another type.
        /// </summary>
        public T GetMenu<T>(string menuId) where T : PurpleMenuItem => GetMenu(menuId) as T;

        public PurpleBadgedMenuItem GetBadgedMenu(string menuId) => GetMenu<PurpleBadgedMenuItem>(menuId);

        /// <summary>
        /// Enabled badged Main-group menus of one sub group; these fill the three sub-group groups.
        /// </summary>
        public IEnumerable<PurpleBadgedMenuItem> GetMainMenus(MenuSubGroup menuSubGroup) => GetEnabledGroupMenus<PurpleBadgedMenuItem>(MenuGroup.Main).Where(x => x.SubGroup == menuSubGroup);

        /// <summary>
        /// Object.Equals compares group ids null-safely, and the first menu in group order wins if
        /// several share a group id.
        /// </summary>
        public PurpleHomeMenuItem GetGameMenu(GroupId groupId) => GetAllGameMenus().FirstOrDefault(x => Equals(x.GroupId, groupId));

        public IEnumerable<PurpleHomeMenuItem> GetGameMenus(GameGroupType gameGroupType) => GetAllGameMenus().Where(x => x.GameGroupType == gameGroupType);

        public IEnumerable<PurpleHomeMenuItem> GetGameMenus(string gameCode) => GetAllGameMenus().Where(x => x.GameCode == gameCode);

        /// <summary>
        /// Forgets the menus and the current ones; the groups show their default menus again.
        /// </summary>
        public void Clear()
        {
            // Stored menus go first and the provider's cache next, so the re-seeding below reads
            // the defaults from the provider afresh.
            _menuManager.RemoveAll();
            _menuProvider.Clear();
            // Bars are emptied before the refill, so their setters notify null ahead of any list
            // change.
            ClearCurrentMenuAll();
            // The refill re-seeds the Game, MyService and Main groups through GetGroupMenus; any
            // other group is seeded on its next read.
            UpdateCollectionAll();
        }

        /// <summary>
        /// The game group fills the installed and in-development game lists from the user's games; the user's
        /// services fill theirs. The other groups have no list of their own.
        /// </summary>
        public void UpdateCollection(MenuGroup menuGroup)
        {
            switch (menuGroup)
            {
                case MenuGroup.Game:
                    // Each game group info maps to its game menu, and infos with no menu are left
                    // out. For example, three installed groups of which one has no menu give a
                    // list of two.
                    var myGameService = _lazyMyGameService.Value;
                    _installedGameMenus.Load(GetGameMenus(myGameService.AllInstalledGames));
                    _gamesInDevelopmentMenus.Load(GetGameMenus(myGameService.TestingGames));
                    break;
                // Groups with no case here fall through the switch and change nothing.
                case MenuGroup.MyService:
                    _myServiceMenus.Load(GetEnabledGroupMenus<PurpleBadgedMenuItem>(MenuGroup.MyService));
                    break;
            }
        }

        public void UpdateCollection(MenuSubGroup menuSubGroup)
        {
            // A sub group other than these three maps to null, and the call does nothing.
            var menuGroup = menuSubGroup == MenuSubGroup.MyGames ? _myGamesMenuGroup
                : menuSubGroup == MenuSubGroup.Contents ? _contentsMenuGroup
                : menuSubGroup == MenuSubGroup.PurpleWorks ? _purpleWorksMenuGroup
                : null;
            menuGroup?.Menus.Load(GetMainMenus(menuSubGroup));
        }

        /// <summary>
        /// Compares ids against the last item of each bar and against the setting menu. With a null
        /// id, any empty bar counts as a match.
        /// </summary>
        public bool IsCurrentMenu(string menuId) => new[] { _currentTopMenu, _currentMainMenu, _currentGameMenu, _currentHideMenu }.Any(x => x?.LastMenuItem?.Id == menuId)
                                                    || _currentSettingMenu?.Id == menuId;

        /// <summary>
        /// The game menus join the game group, an updated one in place of the one of the same id.
        /// </summary>
        public void AddOrUpdateGameMenu(IEnumerable<PurpleHomeMenuItem> purpleHomeMenuItems)
        {
            // Materialized once, so Contains and Concat below read the same items.
            var menus = purpleHomeMenuItems.ToList<PurpleMenuItem>();
            var key = MenuGroup.Game.ToString();
            // GetGroupMenus seeds the Game group first if it is not yet stored. Old items that
            // Equals one of the new items are removed and the new ones appended, so an updated
            // menu moves to the end: old [A, B, C] with a new B' equal to B gives [A, C, B'].
            _menuManager.AddOrUpdate(key, GetGroupMenus(MenuGroup.Game).Where(x => !menus.Contains(x)).Concat(menus).ToList());
            // Refills the installed and in-development lists so they show the new menus.
            UpdateCollection(MenuGroup.Game);
        }

        /// <summary>
        /// Keeps the order of the infos and skips groups with no game menu.
        /// </summary>
        private IEnumerable<PurpleBadgedMenuItem> GetGameMenus(IEnumerable<GameGroupInfo> gameGroupInfos) => gameGroupInfos.Select(x => GetGameMenu(x.GroupId)).Where(x => x != null);

        /// <summary>
        /// Setting and any other group have no bar here and yield null.
        /// </summary>
        private NavigationBarMenu GetCurrentMenu(MenuGroup menuGroup) => menuGroup == MenuGroup.Top ? _currentTopMenu
            : menuGroup == MenuGroup.Main ? _currentMainMenu
            : menuGroup == MenuGroup.Game ? _currentGameMenu
            : menuGroup == MenuGroup.Hide ? _currentHideMenu
            : null;

        /// <summary>
        /// A setting menu is the current setting; a menu of the user's services shows on the main bar.
        /// </summary>
        private void SetCurrent(MenuGroup menuGroup, NavigationBarMenu menu)
        {
            switch (menuGroup)
            {
                case MenuGroup.Top: CurrentTopMenu = menu; break;
                case MenuGroup.Game: CurrentGameMenu = menu; break;
                case MenuGroup.Hide: CurrentHideMenu = menu; break;
                // Only the bar menu's last item is kept as the setting menu, and a null menu
                // clears it.
                case MenuGroup.Setting: CurrentSettingMenu = menu?.LastMenuItem; break;
                // Main and every group without a case of its own set the main bar.
                default: CurrentMainMenu = menu; break;
            }
        }
    }
}
