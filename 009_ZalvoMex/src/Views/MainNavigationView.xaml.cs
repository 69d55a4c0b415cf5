using System;
using System.Collections.Generic;
using System.Reactive;
using System.Reactive.Disposables;
using System.Reactive.Linq;
using System.Windows;
using System.Windows.Controls;
using DynamicData;
using DynamicData.Binding;
using Formula.Services.Log.Handlers;
using Formula.Services.Platform;
using Formula.Services.Platform.Data.Contents;
using Formula.View.Core;
using Formula.View.Core.Extensions;
using Formula.View.Core.Navigation;
using ZalvoMex.Behaviours;
using ZalvoMex.Drawings.Helpers;
using ZalvoMex.Events;
using ZalvoMex.Infrastructure;
using ZalvoMex.Infrastructure.Attributes;
using ZalvoMex.Infrastructure.Markups;
using ZalvoMex.Managers;
using ZalvoMex.Models;
using ZalvoMex.Native;
using ZalvoMex.Services;
using ZalvoMex.Services.Game;
using ZalvoMex.Services.Menu;
using ZalvoMex.Services.SelfUpdate;
using ZalvoMex.Utilities;
using ZalvoMex.ViewModels;
using ZalvoMex.Views.Bases;
using ZalvoMex.Views.Interfaces;
using ReactiveUI;
using DependencyObjectExtensions = WPFLocalizeExtension.Extensions.DependencyObjectExtensions;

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
    }
}
