using System;
using System.Diagnostics.CodeAnalysis;
using System.Reactive.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using Formula.Core;
using Formula.Core.IoC;
using Formula.Services.Log.Handlers;
using Formula.Services.Platform.Sts.Data;
using ZalvoMex.Core.Enums;
using ZalvoMex.Handlers;
using ZalvoMex.Messages;
using ZalvoMex.Models;
using ZalvoMex.Services;
using ZalvoMex.Services.Dialog;
using ZalvoMex.Services.Game;
using ZalvoMex.Services.Menu;
using ZalvoMex.Services.WebService;
using ZalvoMex.ViewModels.Bases;
using Nito.AsyncEx;
using ReactiveUI;

namespace ZalvoMex.ViewModels
{
    /// <summary>
    /// Main window shell handling logout, refresh, dimming and message boxes.
    /// </summary>
    public class MainShellViewModel : PurpleShellViewModelBase
    {
        /// <summary>
        /// Logout that takes longer than this many seconds is given up.
        /// </summary>
        private const int LogoutTimeoutSeconds = 10;
        /// <summary>
        /// Refresh requests closer together than this many seconds are not repeated.
        /// </summary>
        private const int RefreshIntervalSeconds = 3;

        private readonly Lazy<AppManager> _appManager;
        private readonly Lazy<AppSetting> _appSetting;
        /// <summary>
        /// Serializes async steps such as logout and refresh; the plain lock is for synchronous
        /// sections only.
        /// </summary>
        private readonly AsyncLock _asyncLock = new AsyncLock();
        private readonly Lazy<IChangeAccountHandler> _changeAccountHandler;
        private readonly Lazy<ZalvoMex.Cef.ChromiumWebBrowserManager> _chromiumWebBrowserManager;
        private readonly Lazy<IDialogMessageService> _dialogMessageService;
        private readonly Lazy<IDimmingNativeService> _dimmingNativeService;
        private readonly Lazy<IDefaultMenuHandler> _defaultMenuHandler;
        private readonly Lazy<IEntryMenuHandler> _entryMenuHandler;
        private readonly Lazy<IFrontViewController> _frontViewController;
        private readonly Lazy<IGameDataService> _gameDataService;
        private readonly Lazy<IGamePadService> _gamePadService;
        private readonly Lazy<IGameRequestService> _gameRequestService;
        private readonly object _lock = new object();
        private readonly Lazy<ILogHandler> _logHandler;
        private readonly Lazy<IMenuController> _menuController;
        private readonly Lazy<INavigationViewContext> _navigationViewContext;
        private readonly Lazy<INotificationService> _notificationService;
        private readonly Lazy<UpdateServiceStarter> _updateServiceStarter;
        private readonly Lazy<IWebContentsController> _webContentsController;
        private readonly Lazy<IWindowsNotificationService> _windowsNotificationService;
        private ZalvoMex.Cef.WebBrowserContext _browserContext;

        /// <summary>
        /// The account changes heard while the shell is open.
        /// </summary>
        private IDisposable _changeAccountSubscription;

        /// <summary>
        /// The signed-in main user, whose kick and ended session are heard while the shell is open.
        /// </summary>
        private ZalvoMex.Services.SignIn.MainUser _mainUser;

        /// <summary>
        /// The user's games' changes heard while the shell is open.
        /// </summary>
        private IDisposable _myGamesSubscription;

        private bool _isAdornerVisible;

        /// <summary>
        /// Once closed, late callbacks must not touch the shell.
        /// </summary>
        private bool _isClosed;
        private bool _isCommandBarEnabled;

        private bool _isCommandBarVisible;

        /// <summary>
        /// Guards against a second logout starting while one is running.
        /// </summary>
        private bool _isLoggingOut;

        private bool _isNativeDimmed;

        private bool _isRefreshing;

        private bool _isWebCommandBarEnabled;

        private bool _isWebNavigationBarEnabled;

        /// <summary>
        /// Counts open message boxes so dimming lasts until the last one closes.
        /// </summary>
        private int _numberOfShowingMessageBoxes;

        private readonly IDisposable _messageBoxSubscription;

        /// <summary>
        /// Follows whether the adorner host, which outlives the shell, shows a screen.
        /// </summary>
        private readonly IDisposable _adornerSubscription;

        private ICommand policyDetailCommand;

        private ICommand cookiePolicyCommand;

        private ICommand privacyPolicyCommand;

        /// <summary>
        /// Kept for launching from outside; suppressed as unused here.
        /// </summary>
        [SuppressMessage("ReSharper", "UnusedMember.Local")]
        private readonly ICommand launchGamecommand;

        [SuppressMessage("ReSharper", "UnusedMember.Local")]
        private readonly ICommand launchGameInfocommand;

        public MainShellViewModel(Lazy<AppManager> appManager, Lazy<IChangeAccountHandler> changeAccountHandler,
                                  Lazy<ZalvoMex.Cef.ChromiumWebBrowserManager> chromiumWebBrowserManager, Lazy<IDialogMessageService> dialogMessageService,
                                  Lazy<IDimmingNativeService> dimmingNativeService, Lazy<IGameDataService> gameDataService, Lazy<IGameRequestService> gameRequestService,
                                  Lazy<ILogHandler> logHandler, Lazy<IMenuController> menuController, Lazy<INavigationViewContext> navigationViewContext,
                                  Lazy<INotificationService> notificationService, Lazy<UpdateServiceStarter> updateServiceStarter,
                                  Lazy<IWebContentsController> webContentsController, Lazy<IWindowsNotificationService> windowsNotificationService,
                                  Lazy<IFrontViewController> frontViewController, TutorialViewModel tutorial,
                                  Lazy<AppSetting> appSetting, Lazy<IGamePadService> gamePadService, AdornerContentHostViewModel adornerContentHost,
                                  Lazy<IEntryMenuHandler> entryMenuHandler, Lazy<IDefaultMenuHandler> defaultMenuHandler)
        {
            _entryMenuHandler = entryMenuHandler;
            _defaultMenuHandler = defaultMenuHandler;
            AdornerContentHost = adornerContentHost;
            _adornerSubscription = adornerContentHost.WhenAnyValue(x => x.ContentViewModel).Subscribe(x => IsAdornerVisible = x != null);
            _frontViewController = frontViewController;
            Tutorial = tutorial;
            _appManager = appManager;
            _changeAccountHandler = changeAccountHandler;
            _chromiumWebBrowserManager = chromiumWebBrowserManager;
            _dialogMessageService = dialogMessageService;
            _dimmingNativeService = dimmingNativeService;
            _gameDataService = gameDataService;
            _gameRequestService = gameRequestService;
            _logHandler = logHandler;
            _menuController = menuController;
            _navigationViewContext = navigationViewContext;
            _notificationService = notificationService;
            _updateServiceStarter = updateServiceStarter;
            _webContentsController = webContentsController;
            _windowsNotificationService = windowsNotificationService;
            _messageBoxSubscription = MessageBus.Current.Listen<bool>(DialogMessageService.MessageBoxShowingContract).Subscribe(OnMessageBoxShowingChanged);
            _appSetting = appSetting;
            _gamePadService = gamePadService;
        }

        /// <summary>
        /// The front view over the main shell, shown by the front view controller while it needs showing.
        /// </summary>
        public TutorialViewModel Tutorial { get; }

        /// <summary>
        /// The adorner over the shell, which shows the screens opened in it (INavigateService.ShowAdorner).
        /// </summary>
        public AdornerContentHostViewModel AdornerContentHost { get; }

        /// <summary>
        /// Whether the adorner shows a screen.
        /// </summary>
        public bool IsAdornerVisible { get => _isAdornerVisible; private set => this.RaiseAndSetIfChanged(ref _isAdornerVisible, value); }

        public bool IsLoggingOut
        {
            get => _isLoggingOut;
            private set => this.RaiseAndSetIfChanged(ref _isLoggingOut, value);
        }

        /// <summary>
        /// The main shell is shown: the game requests run, the home browser loads with the page's bound
        /// objects, the front views show, the account changes (the account list's sign-in, my page's logout)
        /// go to the account change handler, as a kick or an ended session of the main user does, told to the user; the game
        /// pads are followed and the platform is asked whether the launcher runs in an internet cafe; the signed-in user's
        /// games load with the menus' badges (the talk menu's count is asked of the chat module), a menu is made current,
        /// then the update services start. The navigation's game menus follow the user's games as they change (a game installed or removed) on the UI thread.
        /// </summary>
        public override async void OnOpened()
        {
            _changeAccountSubscription = MessageBus.Current.Listen<ChangeAccountMessage>().Subscribe(x => _changeAccountHandler.Value.ChangeAccountAsync(x.UserInfo));
            _mainUser = UserContext.MainUser;
            if (_mainUser != null)
            {
                _mainUser.Kicked += OnKicked;
                _mainUser.SessionExpired += OnSessionExpired;
            }
            _myGamesSubscription = Observable.FromEventPattern<EventArgs>(IoC.Resolve<IMyGameService>(), nameof(IMyGameService.OnUpdated))
                                             .ObserveOn(RxApp.MainThreadScheduler)
                                             .Subscribe(_ => _menuController.Value?.UpdateMyGameMenus());
            _gameRequestService.Value.Start();
            _webContentsController.Value?.InitializeAllBrowser();
            _frontViewController.Value.Register(Tutorial);
            _ = _frontViewController.Value.ShowFrontViewsAsync();
            _gamePadService.Value.Start();
            _ = _appSetting.Value.UpdateInternetCafeAsync();
            await LoadGamesAsync();
            _ = IoC.Resolve<IMenuBadgeService>().LoadTalkMenuBadgeAsync();
            ShowEntryMenu();
            _updateServiceStarter.Value?.StartServicesAsync();
        }

        /// <summary>
        /// The menu after the sign-in: the entry of the start's command line (taken at the first sign-in, as a later
        /// start's arguments lead), else the default menu. The menus are the view side's: without it there are none.
        /// </summary>
        private void ShowEntryMenu()
        {
            var entryMenuHandler = _entryMenuHandler.Value;
            entryMenuHandler.SetEntryMenu();
            if (_navigationViewContext.Value == null)
                return;
            if (entryMenuHandler.GetEntryMenu() == null)
            {
                var defaultMenuHandler = _defaultMenuHandler.Value;
                defaultMenuHandler.SetDefaultMenu();
                _navigationViewContext.Value.SetCurrentMenu(defaultMenuHandler.GetDefaultMenu()?.LastMenuItem, true);
            }

            entryMenuHandler.ApplyEntryMenu();
            entryMenuHandler.Clear();
        }

        /// <summary>
        /// The platform ended the main user's session (a kick, or an expired session): the user is told, and the shell
        /// goes through its logout to the sign-in on the window's thread (the view side's <see cref="Action{Action}"/>,
        /// as the navigation's phase changes), since the platform tells it on a pool thread.
        /// </summary>
        private void OnKicked(object sender, KickReason reason) => EndSession($"You were signed out by the platform ({reason}). Please sign in again.");

        private void OnSessionExpired(object sender, EventArgs e) => EndSession("Your session has expired. Please sign in again.");

        private void EndSession(string message)
        {
            if (!StopHearingMainUser())
                return;
            _dialogMessageService.Value.ShowAlertMessage(message);
            IoC.Resolve<Action<Action>>()(() => _changeAccountHandler.Value.ChangeAccountAsync(null));
        }

        /// <summary>
        /// Once: the main user's session is no longer heard (its logout's failure is no second end).
        /// </summary>
        private bool StopHearingMainUser()
        {
            var mainUser = System.Threading.Interlocked.Exchange(ref _mainUser, null);
            if (mainUser == null)
                return false;
            mainUser.Kicked -= OnKicked;
            mainUser.SessionExpired -= OnSessionExpired;
            return true;
        }

        /// <summary>
        /// The catalogue with its game users, and the builds' tooltips; then the user's games, which the menus
        /// list and count, the menus again from their configuration, the game menus with their titles, and the
        /// menus of the user's games. The menus are the view side's (RegisterViews): without it there are none.
        /// </summary>
        private async Task LoadGamesAsync()
        {
            var gameDataService = _gameDataService.Value;
            var appLanguage = IoC.Resolve<AppSettingService>().GetSetting<GeneralSetting>().AppLanguage;
            await gameDataService.InitializeGameInfosAsync();
            await gameDataService.LoadGameTooltipInfosAsync(appLanguage);
            var menuController = _menuController.Value;
            if (menuController == null)
                return;
            await gameDataService.ReloadMyGameAsync(true);
            await menuController.ReloadConfigAsync();
            await gameDataService.LoadGameTitleInfosAsync(appLanguage);
            menuController.UpdateMyGameMenus();
        }

        /// <summary>
        /// The main shell is closed: the game requests stop, and late callbacks leave it alone.
        /// </summary>
        public override void OnClosed()
        {
            lock (_lock)
            {
                if (_isClosed)
                    return;
                _isClosed = true;
            }

            _messageBoxSubscription.Dispose();
            _adornerSubscription.Dispose();
            _changeAccountSubscription?.Dispose();
            StopHearingMainUser();
            _myGamesSubscription?.Dispose();
            _gameRequestService.Value.Stop();
        }

        /// <summary>
        /// A message box opened (true) or closed: the native area is dimmed from the first open box
        /// until the last one closes, and the toasts wait meanwhile.
        /// </summary>
        private void OnMessageBoxShowingChanged(bool isShowing)
        {
            lock (_lock)
            {
                _numberOfShowingMessageBoxes += isShowing ? 1 : -1;
                var isDimmed = _numberOfShowingMessageBoxes > 0;
                if (_isNativeDimmed == isDimmed)
                    return;
                _isNativeDimmed = isDimmed;
                _dimmingNativeService.Value.GetController(DimmingArea.Native).IsDimmed = isDimmed;
            }
        }

        /// <summary>
        /// Stops the update services and signs the main user out; a logout that takes longer than
        /// its time is given up. A second logout while one runs does nothing.
        /// </summary>
        public async Task LogoutAsync()
        {
            lock (_lock)
            {
                if (_isLoggingOut)
                    return;
                IsLoggingOut = true;
            }

            try
            {
                using (await _asyncLock.LockAsync())
                {
                    var logout = Task.WhenAll(_updateServiceStarter.Value?.StopServicesAsync() ?? Task.FromResult(true), UserContext.SignOutAsync());
                    if (await Task.WhenAny(logout, Task.Delay(TimeSpan.FromSeconds(LogoutTimeoutSeconds))) != logout)
                        _logHandler.Value.WriteError($"Logout took longer than {LogoutTimeoutSeconds} s and was given up.");
                }
            }
            finally
            {
                IsLoggingOut = false;
            }
        }
    }
}
