using System;
using System.Collections.Specialized;
using System.Linq;
using System.Reactive;
using System.Reactive.Disposables;
using System.Reactive.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using Formula.Data.Menu;
using Formula.Services.Log.Handlers;
using Formula.Services.Platform.Data.Contents;
using Formula.View.Core;
using ZalvoMex.Configuration;
using ZalvoMex.Handlers;
using ZalvoMex.Models;
using ZalvoMex.Services;
using ZalvoMex.Services.Game;
using ZalvoMex.Services.Menu;
using ZalvoMex.Services.WebService;
using Purple.Services.Menu.Constants;
using ReactiveUI;

namespace ZalvoMex.ViewModels
{
    /// <summary>
    /// Main navigation bar state, with the game, main and top menus and the global nav panel.
    /// </summary>
    public class MainNavigationViewModel : CALVENIXViewModelBase, IMainNavigationViewModel
    {
        private readonly Lazy<IAdvertisementService> _advertisementService;
        private readonly Lazy<MenuStatusHandlerManager> _menuStatusHandlerManager;
        private readonly Lazy<IGameRequestService> _gameRequestService;
        private readonly Lazy<ILogHandler> _logHandler;
        private readonly Lazy<IMenuStorageService> _menuStorageService;
        private readonly Lazy<INavigationViewContext> _navigationViewContext;
        private readonly Lazy<IDimmingNativeService> _dimmingNativeService;
        private readonly Lazy<ISpecialTooltipService> _specialTooltipService;
        private readonly Lazy<IWebContentsController> _webContentsController;
        private readonly Lazy<ICustomerChatBotService> _customerChatBotService;
        private readonly Lazy<INewPostInquiryService> _newPostInquiryService;

        private NavigationBarMenu _currentGameMenu;

        private PurpleBadgedMenuItem _currentGnbSelectionMenuItem;

        private NavigationBarMenu _currentMainMenu;

        private NavigationBarMenu _currentTopMenu;

        private bool _isPurpleWorksMenuGroupExpanded;

        private bool _isNavigationBarEnabled;

        private bool _isGnbOpened;

        /// <summary>
        /// Bumped each time the panel opens, so work from an older opening can tell it is stale.
        /// </summary>
        private int _gnbOpenedVersion;

        private bool _showGnbToggleRedDot;

        private SpecialTooltipItem _specialTooltipContent;

        private int _talkNotificationCount;

        /// <summary>
        /// Red dot shows while the talk count is above the seen count, for example 5 against 3.
        /// </summary>
        private int _seenTalkNotificationCount;

        /// <summary>
        /// Cleared once the user dismisses the special tooltip so it is not shown again.
        /// </summary>
        private bool _hasUndismissedSpecialTooltip;

        private readonly ICommand toggleGnbCommand;

        private readonly ICommand itemSelectedCommand;

        private readonly IScreen screen;

        public MainNavigationViewModel(Lazy<IAdvertisementService> advertisementService, Lazy<MenuStatusHandlerManager> menuStatusHandlerManager,
                                       Lazy<IGameRequestService> gameRequestService, Lazy<ILogHandler> logHandler, Lazy<IMenuStorageService> menuStorageService,
                                       Lazy<INavigationViewContext> navigationViewContext, Lazy<IDimmingNativeService> dimmingNativeService,
                                       Lazy<ISpecialTooltipService> specialTooltipService, Lazy<IWebContentsController> webContentsController,
                                       Lazy<ICustomerChatBotService> customerChatBotService, Lazy<INewPostInquiryService> newPostInquiryService, IScreen screen)
        {
            _advertisementService = advertisementService;
            _menuStatusHandlerManager = menuStatusHandlerManager;
            _gameRequestService = gameRequestService;
            _logHandler = logHandler;
            _menuStorageService = menuStorageService;
            _navigationViewContext = navigationViewContext;
            _dimmingNativeService = dimmingNativeService;
            _specialTooltipService = specialTooltipService;
            _webContentsController = webContentsController;
            _customerChatBotService = customerChatBotService;
            _newPostInquiryService = newPostInquiryService;
            this.screen = screen;
            toggleGnbCommand = CommandFactory.Create(ct => SetGnbOpenedAsync(!IsGnbOpened));
            itemSelectedCommand = CommandFactory.Create(x => _navigationViewContext.Value.SetCurrentMenu((PurpleBadgedMenuItem)x));
            this.WhenActivated(disposables =>
            {
                var context = _navigationViewContext.Value;
                context.WhenAnyValue(x => x.CurrentGameMenu).Subscribe(x => CurrentGameMenu = x).DisposeWith(disposables);
                // A game menu made current makes its group the game context's: the group's selected game, the user's saved build where there is one.
                context.WhenAnyValue(x => x.CurrentGameMenu).Select(x => (x?.LastMenuItem as PurpleHomeMenuItem)?.GroupId).Where(x => x != null)
                       .Subscribe(x => _gameRequestService.Value.Request(new GameGroupChangeRequest(x, true))).DisposeWith(disposables);
                // The panel's selection follows the current menu, whoever chose it.
                Observable.FromEventPattern<Events.MenuChangedEventArgs>(h => context.CurrentMenuChanged += h, h => context.CurrentMenuChanged -= h)
                          .Subscribe(x => OnCurrentMenuChanged(x.EventArgs.Menu.LastMenuItem)).DisposeWith(disposables);
                // The badges follow the platform on the menus the navigation holds, again as the main shell makes them
                // anew (the configuration's menus, then the game menus).
                var menusLoaded = Observable.FromEventPattern<NotifyCollectionChangedEventHandler, NotifyCollectionChangedEventArgs>(
                    h => context.InstalledGameMenus.CollectionChanged += h, h => context.InstalledGameMenus.CollectionChanged -= h).Select(_ => Unit.Default).StartWith(Unit.Default);
                // The home menu, the launcher's own game among the game menus, counts the chat bot's unread messages.
                menusLoaded.Select(_ => context.GetAllGameMenus().FirstOrDefault(x => x.GamePackageId == PurpleApplicationSettings.PurpleLauncherProdGameId))
                           .Where(x => x != null).DistinctUntilChanged().Subscribe(x =>
                           {
                               _customerChatBotService.Value.StartTimer(x);
                               RefreshBadge(() => _customerChatBotService.Value.UpdateUnreadMessageBadgeAsync(x));
                           }).DisposeWith(disposables);
                Disposable.Create(() => _customerChatBotService.Value.StopTimer()).DisposeWith(disposables);
                // The notices menu shows a dot while the notice board holds a post newer than the user read.
                menusLoaded.Select(_ => context.GetBadgedMenu(MenuIds.Notice)).Where(x => x != null).DistinctUntilChanged()
                           .Subscribe(x => RefreshBadge(async () => x.BadgeContent.HasNotification = await _newPostInquiryService.Value.GetHasNewNoticeAsync()))
                           .DisposeWith(disposables);
                // Each menu with a status handler shows the status of the service it stands for while the navigation shows.
                foreach (var menu in context.GetAll<PurpleBadgedMenuItem>())
                    _menuStatusHandlerManager.Value.Get(menu.Id)?.DisposeWith(disposables).Initialize(menu);
                context.GetBadgedMenu(MenuIds.Talk)?.WhenAnyValue(x => x.Count).Subscribe(x => TalkNotificationCount = x).DisposeWith(disposables);
            });
        }

        public IScreen HostScreen => screen;

        public string UrlPathSegment => nameof(MainNavigationViewModel);

        /// <summary>
        /// The menus of the navigation, for the bars and the panel.
        /// </summary>
        public INavigationViewContext NavigationViewContext => _navigationViewContext.Value;

        /// <summary>
        /// The current game menu, for the game bar.
        /// </summary>
        public NavigationBarMenu CurrentGameMenu { get => _currentGameMenu; private set => this.RaiseAndSetIfChanged(ref _currentGameMenu, value); }

        /// <summary>
        /// The panel's selection: the current menu.
        /// </summary>
        public PurpleBadgedMenuItem CurrentGnbSelectionMenuItem
        {
            get => _currentGnbSelectionMenuItem;
            private set => this.RaiseAndSetIfChanged(ref _currentGnbSelectionMenuItem, value);
        }

        /// <summary>
        /// The Purple works group's expansion, kept in the menu storage.
        /// </summary>
        public bool IsPurpleWorksMenuGroupExpanded
        {
            get => _isPurpleWorksMenuGroupExpanded;
            set
            {
                this.RaiseAndSetIfChanged(ref _isPurpleWorksMenuGroupExpanded, value);
                _menuStorageService.Value.SaveMenuSubGroupExpansionAsync(MenuSubGroup.PurpleWorks, value);
            }
        }

        public bool IsGnbOpened { get => _isGnbOpened; private set => this.RaiseAndSetIfChanged(ref _isGnbOpened, value); }

        public bool ShowGnbToggleRedDot { get => _showGnbToggleRedDot; private set => this.RaiseAndSetIfChanged(ref _showGnbToggleRedDot, value); }

        /// <summary>
        /// The special tooltip, while the user has not dismissed it.
        /// </summary>
        public SpecialTooltipItem SpecialTooltipContent { get => _specialTooltipContent; private set => this.RaiseAndSetIfChanged(ref _specialTooltipContent, value); }

        /// <summary>
        /// The talk menu's count of unread alarms.
        /// </summary>
        public int TalkNotificationCount
        {
            get => _talkNotificationCount;
            private set
            {
                this.RaiseAndSetIfChanged(ref _talkNotificationCount, value);
                UpdateGnbToggleRedDot();
            }
        }

        /// <summary>
        /// Opens or closes the global nav panel.
        /// </summary>
        public ICommand ToggleGnbCommand => toggleGnbCommand;

        /// <summary>
        /// The chosen menu item becomes the current menu.
        /// </summary>
        public ICommand ItemSelectedCommand => itemSelectedCommand;

        /// <summary>
        /// The navigation shows: the menus follow the services, the panel opens as the user left it, the Purple works
        /// group is expanded as it was, and an undismissed special tooltip shows; then the advertisement popup, when the
        /// platform has one.
        /// </summary>
        public override async void OnOpened()
        {
            Activator.Activate();
            var specialTooltip = _specialTooltipService.Value.ContentInfo;
            _hasUndismissedSpecialTooltip = specialTooltip != null && !_specialTooltipService.Value.IsRedDotDismissed(specialTooltip);
            SpecialTooltipContent = _hasUndismissedSpecialTooltip ? specialTooltip : null;
            UpdateGnbToggleRedDot();
            try
            {
                var gnbOpenedVersion = _gnbOpenedVersion;
                var isGnbOpened = await _menuStorageService.Value.LoadGnbOpenedAsync();
                // A panel opened meanwhile by the user stays as it is.
                if (gnbOpenedVersion == _gnbOpenedVersion)
                    IsGnbOpened = isGnbOpened;
                _isPurpleWorksMenuGroupExpanded = await _menuStorageService.Value.LoadMenuSubGroupExpansionAsync(MenuSubGroup.PurpleWorks);
                this.RaisePropertyChanged(nameof(IsPurpleWorksMenuGroupExpanded));
            }
            catch (Exception e)
            {
                _logHandler.Value.WriteError($"The navigation's saved state could not be read: {e}");
            }

            await _advertisementService.Value.ShowWhenAvailableAsync();
        }

        public override void OnClosed() => Deactivate();

        /// <summary>
        /// Opens or closes the panel and keeps its state. Opening it shows the user what its red dot stood for: the talk
        /// alarms count as seen and the special tooltip as dismissed.
        /// </summary>
        private async Task SetGnbOpenedAsync(bool isOpened)
        {
            IsGnbOpened = isOpened;
            if (isOpened)
            {
                _gnbOpenedVersion++;
                _seenTalkNotificationCount = _talkNotificationCount;
                if (_hasUndismissedSpecialTooltip)
                {
                    _specialTooltipService.Value.SetRedDotDismissed(_specialTooltipContent);
                    _hasUndismissedSpecialTooltip = false;
                    SpecialTooltipContent = null;
                }

                UpdateGnbToggleRedDot();
            }

            await _menuStorageService.Value.SaveGnbOpenedAsync(isOpened);
        }

        /// <summary>
        /// The panel's selection is the current menu; the notices menu chosen reads the notice board's posts.
        /// </summary>
        private void OnCurrentMenuChanged(PurpleBadgedMenuItem menu)
        {
            CurrentGnbSelectionMenuItem = menu;
            if (menu.Id != MenuIds.Notice)
                return;
            _newPostInquiryService.Value.ReadNewPost(menu.Id);
            menu.BadgeContent.HasNotification = false;
        }

        /// <summary>
        /// A badge's refresh from the platform; one that fails leaves the badge as it was.
        /// </summary>
        private async void RefreshBadge(Func<Task> refresh)
        {
            try
            {
                await refresh();
            }
            catch (Exception e)
            {
                _logHandler.Value.WriteError($"A menu badge could not be refreshed: {e}");
            }
        }

        private void UpdateGnbToggleRedDot() => ShowGnbToggleRedDot = _talkNotificationCount > _seenTalkNotificationCount || _hasUndismissedSpecialTooltip;
    }
}
