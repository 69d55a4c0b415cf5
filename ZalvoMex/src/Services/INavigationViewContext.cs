/*
 * Contract for the navigation state: the current menu of each bar (top, main, game, hide) and the
 * current setting menu, the menu groups and observable lists that views bind to, and lookups of
 * menus by id, group, game group, group id or game code. It is a reactive object that raises
 * property change notifications, and CurrentMenuChanged reports menu switches. SetCurrentMenu,
 * Clear, AddOrUpdateGameMenu and the UpdateCollection methods change this state.
 */
using DynamicData.Binding;
using Formula.Data.Game;
using Formula.Data.Menu;
using Formula.Infrastructure.LogD.Enums;
using ZalvoMex.Events;
using ZalvoMex.Models;
using ReactiveUI;
using Splat;
using System;
using System.Collections.Generic;
using System.ComponentModel;

namespace ZalvoMex.Services
{
    public interface INavigationViewContext : INotifyPropertyChanged, IReactiveObject, INotifyPropertyChanging, IEnableLogger
    {
        NavigationBarMenu CurrentTopMenu { get; }

        NavigationBarMenu CurrentMainMenu { get; }

        NavigationBarMenu CurrentGameMenu { get; }

        NavigationBarMenu CurrentHideMenu { get; }

        PurpleMenuItem CurrentSettingMenu { get; }

        PurpleMenuGroup MyGamesMenuGroup { get; }

        PurpleMenuGroup ContentsMenuGroup { get; }

        PurpleMenuGroup PurpleWorksMenuGroup { get; }

        IObservableCollection<PurpleBadgedMenuItem> InstalledGameMenus { get; }

        IObservableCollection<PurpleBadgedMenuItem> GamesInDevelopmentMenus { get; }

        IObservableCollection<PurpleBadgedMenuItem> MyServiceMenus { get; }

        /// <summary>
        /// Settable from outside, unlike the current-menu properties, which are read-only on this
        /// contract.
        /// </summary>
        bool IsAdornerVisible { get; set; }

        void ClearCurrentMenuAll();

        void ClearCurrentMenu(PurpleBadgedMenuItem menu);

        void SetCurrentMenu(string menuId, bool refresh = false);

        void SetCurrentMenu(PurpleBadgedMenuItem menuItem, bool refresh = false, string contentUri = null, EntityButtonType entityButtonType = EntityButtonType.Unknown, bool reloadGameData = false);

        void SetCurrentSettingMenu(string menuId, bool openSetting);

        /// <summary>
        /// Opens the view that changes the launcher's language.
        /// </summary>
        void OpenChangeLanguageView();

        event EventHandler<MenuChangedEventArgs> CurrentMenuChanged;

        void UpdateCollectionAll();

        IEnumerable<PurpleMenuItem> GetGroupMenus(MenuGroup menuGroup);

        IEnumerable<T> GetEnabledGroupMenus<T>(MenuGroup menuGroup) where T : PurpleBadgedMenuItem;

        IEnumerable<PurpleHomeMenuItem> GetAllGameMenus();

        IEnumerable<PurpleMenuItem> GetAll();

        /// <summary>
        /// The generic overloads of GetAll and GetMenu narrow their results to a menu item subtype
        /// T.
        /// </summary>
        IEnumerable<T> GetAll<T>() where T : PurpleMenuItem;

        PurpleMenuItem GetMenu(string menuId);

        T GetMenu<T>(string menuId) where T : PurpleMenuItem;

        PurpleBadgedMenuItem GetBadgedMenu(string menuId);

        IEnumerable<PurpleBadgedMenuItem> GetMainMenus(MenuSubGroup menuSubGroup);

        PurpleHomeMenuItem GetGameMenu(GroupId groupId);

        IEnumerable<PurpleHomeMenuItem> GetGameMenus(GameGroupType gameGroupType);

        IEnumerable<PurpleHomeMenuItem> GetGameMenus(string gameCode);

        void Clear();

        void UpdateCollection(MenuGroup menuGroup);

        void UpdateCollection(MenuSubGroup menuSubGroup);

        bool IsCurrentMenu(string menuId);

        void AddOrUpdateGameMenu(IEnumerable<PurpleHomeMenuItem> purpleHomeMenuItems);
    }
}
