using System;
using System.Collections.Generic;
using System.Reactive;
using System.Reactive.Disposables;
using System.Reactive.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using DynamicData;
using DynamicData.Binding;
using Formula.Services.Log.Handlers;
using Formula.Services.Platform;
using Formula.Services.Platform.Data.Contents;
using Formula.View.Core;
using Formula.View.Core.Extensions;
using ZalvoMex.Behaviours;
using ZalvoMex.Events;
using ZalvoMex.Infrastructure;
using ZalvoMex.Managers;
using ZalvoMex.Models;
using ZalvoMex.Services;
using ZalvoMex.Services.Game;
using ZalvoMex.Services.Menu;
using ZalvoMex.Services.SelfUpdate;
using ZalvoMex.ViewModels;
using ZalvoMex.Views.Bases;
using ZalvoMex.Views.Interfaces;
using ReactiveUI;
using Splat;

namespace ZalvoMex.Views
{
    /// <summary>
    /// MainNavigationView.xaml에 대한 상호 작용 논리
    /// </summary>
    public partial class MainNavigationView : MainNavigationViewBase, IViewMouseEvent
    {
        /// <summary>
        /// An attached property that tracks the menu item currently shown; it defaults to null
        /// before any item is chosen.
        /// </summary>
        public static readonly DependencyProperty CurrentContentMenuItemProperty =
            DependencyProperty.RegisterAttached(
                nameof(CurrentContentMenuItem),
                typeof(PurpleBadgedMenuItem),
                typeof(MainNavigationView),
                new PropertyMetadata(default(PurpleBadgedMenuItem)));

        /// <summary>
        /// An attached property holding the navigation item that the special tooltip binds to; it
        /// is null when no item is set.
        /// </summary>
        public static readonly DependencyProperty SpecialTooltipBindingElementProperty =
            DependencyProperty.RegisterAttached(
                nameof(SpecialTooltipBindingElement),
                typeof(NavigationItemBase),
                typeof(MainNavigationView),
                new PropertyMetadata(default(NavigationItemBase)));

        /// <summary>
        /// Services are wrapped in Lazy so each one is resolved on first use rather than when the
        /// view is built.
        /// </summary>
        private readonly Lazy<AppManager> _appManager;

        /// <summary>
        /// Cached pairs of a view and the object behind it, so content pages can be reused instead
        /// of rebuilt.
        /// </summary>
        private readonly IManager<Tuple<IViewFor, object>> _contents;

        private readonly Lazy<IDimmingNativeService> _dimmingNativeService;

        /// <summary>
        /// A separate cache for game control views, kept apart from the content pages.
        /// </summary>
        private readonly IManager<Tuple<IViewFor, object>> _gameControls;

        private readonly Lazy<IGameContext> _gameContext;

        private readonly GnbSlideBehavior _gnbSlide;
        private readonly HomeWebContentViewModel _homeWebContentViewModel;
        private readonly Lazy<IMenuBadgeService> _menuBadgeService;

        private readonly Lazy<IEnumerable<Handlers.IMenuClickHandler>> _menuClickHandlers;

        private readonly Lazy<INavigateService> _navigateService;

        private readonly Lazy<INavigationViewContext> _navigationViewContext;
        private readonly Lazy<SelfUpdateContext> _selfUpdateContext;

        /// <summary>
        /// The content object currently shown; compare against it to skip showing the same content
        /// again.
        /// </summary>
        private object _currentContentViewModel;

        private object _currentControlViewModel;

        /// <summary>
        /// A running counter; an int counter wraps past int.MaxValue only in an unchecked context.
        /// </summary>
        private int _gameControlSequence;

        /// <summary>
        /// The navigation bar menu that was active before, kept so the view can return to it.
        /// </summary>
        private NavigationBarMenu _previousNavigationBarMenu;

        public MainNavigationView()
        {
            InitializeComponent();
            _navigationViewContext = new Lazy<INavigationViewContext>(() => Locator.Current.GetService<INavigationViewContext>());
            _contents = new Manager<Tuple<IViewFor, object>>();
            _homeWebContentViewModel = new HomeWebContentViewModel(new Lazy<Cef.ChromiumWebBrowserManager>(() => Locator.Current.GetService<Cef.ChromiumWebBrowserManager>()),
                                                                   new Lazy<Services.WebService.IWebContentsController>(() => Locator.Current.GetService<Services.WebService.IWebContentsController>()),
                                                                   new Lazy<ISystemTrayService>(() => Locator.Current.GetService<ISystemTrayService>()));
            // The navigation follows the services while it shows; the current menu's content shows beside it.
            Loaded += (sender, e) =>
            {
                ViewModel?.OnOpened();
                _navigationViewContext.Value.CurrentMenuChanged += OnCurrentMenuChanged;
            };
            Unloaded += (sender, e) =>
            {
                _navigationViewContext.Value.CurrentMenuChanged -= OnCurrentMenuChanged;
                ViewModel?.OnClosed();
            };
        }

        public PurpleBadgedMenuItem CurrentContentMenuItem
        {
            get => (PurpleBadgedMenuItem)GetValue(CurrentContentMenuItemProperty);
            set => SetValue(CurrentContentMenuItemProperty, value);
        }

        public NavigationItemBase SpecialTooltipBindingElement
        {
            get => (NavigationItemBase)GetValue(SpecialTooltipBindingElementProperty);
            set => SetValue(SpecialTooltipBindingElementProperty, value);
        }

        public bool HandleMouseDownEvent(MouseButtonEventArgs args) => false;

        private void OnCurrentMenuChanged(object sender, MenuChangedEventArgs e) => Dispatcher.Invoke(() => ShowContent(e.Menu));

        /// <summary>
        /// Shows the menu's content: the view model of the type the menu leads to, made once and kept, else the menu's
        /// address in the home web content, which the web menus share; a web content of its own gets the menu's address
        /// as its page. The content showing already is not shown again.
        /// </summary>
        private void ShowContent(NavigationBarMenu menu)
        {
            var menuItem = menu.LastMenuItem;
            if (menuItem.Type == null)
                _homeWebContentViewModel.SetHomeUri(menuItem.DisplayUri ?? menuItem.Uri, true);
            var content = _contents.GetOrAdd(menuItem.Type == null ? nameof(HomeWebContentViewModel) : menuItem.Id, () =>
            {
                var viewModel = menuItem.Type == null ? _homeWebContentViewModel : Locator.Current.GetService(menuItem.Type);
                return Tuple.Create(ViewLocator.Current.ResolveView(viewModel), viewModel);
            });
            if (menuItem.Type != null && menuItem.Uri != null && content.Item2 is IWebContentMenuViewModel webContent)
                webContent.SetHomeUri(menuItem.DisplayUri ?? menuItem.Uri, false);
            CurrentContentMenuItem = menuItem;
            if (Equals(_currentContentViewModel, content.Item2))
                return;

            _currentContentViewModel = content.Item2;
            content.Item1.ViewModel = content.Item2;
            ContentHost.Content = content.Item1;
        }
    }
}
