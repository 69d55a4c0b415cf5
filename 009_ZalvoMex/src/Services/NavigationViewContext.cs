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

namespace ZalvoMex.Services
{
    /// <summary>
    /// Reactive navigation state holder behind INavigationViewContext.
    /// </summary>
    public class NavigationViewContext : ReactiveObject, INotifyPropertyChanged, IReactiveObject, INotifyPropertyChanging, Splat.IEnableLogger, INavigationViewContext
    {
        /// <summary>
        /// Lazy so the game service is resolved only on first use.
        /// </summary>
        private readonly Lazy<ZalvoMex.Services.Game.IMyGameService> _lazyMyGameService;
        /// <summary>
        /// Manager holding the menu item lists.
        /// </summary>
        private readonly ZalvoMex.Managers.IManager<System.Collections.Generic.IEnumerable<ZalvoMex.Models.PurpleMenuItem>> _menuManager;
        private readonly IMenuProvider _menuProvider;
        private ZalvoMex.Models.NavigationBarMenu _currentMainMenu;
        private ZalvoMex.Models.NavigationBarMenu _currentHideMenu;
        private ZalvoMex.Models.NavigationBarMenu _currentGameMenu;
        private ZalvoMex.Models.PurpleMenuItem _currentSettingMenu;
        private ZalvoMex.Models.NavigationBarMenu _currentTopMenu;
        /// <summary>
        /// Bindable collections for installed, in development and service menus.
        /// </summary>
        private DynamicData.Binding.IObservableCollection<ZalvoMex.Models.PurpleBadgedMenuItem> _installedGameMenus;
        private bool _isAdornerVisible;
        private DynamicData.Binding.IObservableCollection<ZalvoMex.Models.PurpleBadgedMenuItem> _myServiceMenus;
        private DynamicData.Binding.IObservableCollection<ZalvoMex.Models.PurpleBadgedMenuItem> _gamesInDevelopmentMenus;
        /// <summary>
        /// Menu groups are fixed once the object is built.
        /// </summary>
        private readonly ZalvoMex.Models.PurpleMenuGroup _myGamesMenuGroup;
        private readonly ZalvoMex.Models.PurpleMenuGroup _contentsMenuGroup;
        private readonly ZalvoMex.Models.PurpleMenuGroup _purpleWorksMenuGroup;
        /// <summary>
        /// Delegate field backing the CurrentMenuChanged event.
        /// </summary>
        private System.EventHandler<ZalvoMex.Events.MenuChangedEventArgs> _currentMenuChanged;
    }
}
