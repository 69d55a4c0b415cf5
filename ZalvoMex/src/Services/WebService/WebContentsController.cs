/*
 * Controls the launcher's embedded Chromium browsers by context name: loading and reloading
 * through the contents loader, navigation, popups and binding page objects into the home browser.
 * It also tracks the home page's state, set from the home browser's load events, from failed home
 * reloads and from SetWebInterfaceLoaded, and publishes each state through a BehaviorSubject; a
 * lock guards the stored copy that IsHomeContentError and IsHomeContentValid read.
 * InitializeAllBrowser wires the home browser before its first load, and Clear and Dispose tear
 * the browsers and subscriptions down.
 */
#pragma warning disable CS0612 // Type or member is obsolete

using System;
using System.Linq;
using System.Reactive.Concurrency;
using System.Reactive.Disposables;
using System.Reactive.Linq;
using System.Reactive.Subjects;
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Controls;
using CefSharp;
using CefSharp.Wpf;
using Formula.Core.Extensions;
using Formula.Domain;
using Formula.Services.Log.Handlers;
using Formula.Services.Platform.Sts;
using ZalvoMex.Cef;
using ZalvoMex.CefBindObjects;
using ZalvoMex.Helpers;
using ZalvoMex.Core.Enums;
using ZalvoMex.Extensions;
using ZalvoMex.Messages;
using ZalvoMex.Models;
using ZalvoMex.Services.Agent;
using ZalvoMex.Services.Game;
using ZalvoMex.Services.GameJobs;
using ReactiveUI;
using Splat;
using ZalvoMex.Managers;

namespace ZalvoMex.Services.WebService
{
    public sealed class WebContentsController : IDisposable, IWebContentsController
    {
        /// <summary>
        /// Region value used in the user agent.
        /// </summary>
        private const string UserAgentRegionNcv = "region_ncv";
        /// <summary>
        /// Seconds before a browser load counts as timed out.
        /// </summary>
        private const int WebBrowserTimeoutSeconds = 20;
        private readonly IActiveBuildService _activeBuildService;
        private readonly ChromiumWebBrowserManager _chromiumWebBrowserManager;
        private readonly IDimmingNativeService _dimmingNativeService;
        private readonly IGameChecker _gameChecker;
        private readonly IGameInfoManager _gameInfoManager;
        /// <summary>
        /// Replays the latest home state to new subscribers.
        /// </summary>
        private readonly BehaviorSubject<WebContentState> _homeStateSubject;
        /// <summary>
        /// Serializes changes to the home state.
        /// </summary>
        private readonly object _lock;
        private readonly ILogHandler _logHandler;
        private readonly INavigationViewContext _navigationViewContext;
        private readonly IPurpleBoxService _purpleBoxService;
        private readonly IWebContentsLoader _webContentsLoader;
        /// <summary>
        /// Copy of the subject's last value for synchronous checks; read and written under _lock.
        /// </summary>
        private WebContentState _currentHomeContentState;
        /// <summary>
        /// Holds the home browser subscriptions so they can be disposed together.
        /// </summary>
        private CompositeDisposable _homeBrowserDisposable;
        /// <summary>
        /// Raised by SetWebInterfaceLoaded after the state has become Valid.
        /// </summary>
        private EventHandler _webInterfaceLoaded;

        public WebContentsController(IActiveBuildService activeBuildService, ChromiumWebBrowserManager chromiumWebBrowserManager, IDimmingNativeService dimmingNativeService,
                                     IGameChecker gameChecker, IGameInfoManager gameInfoManager, ILogHandler logHandler, INavigationViewContext navigationViewContext,
                                     IPurpleBoxService purpleBoxService, IWebContentsLoader webContentsLoader)
        {
            _activeBuildService = activeBuildService;
            _chromiumWebBrowserManager = chromiumWebBrowserManager;
            _dimmingNativeService = dimmingNativeService;
            _gameChecker = gameChecker;
            _gameInfoManager = gameInfoManager;
            _logHandler = logHandler;
            _navigationViewContext = navigationViewContext;
            _purpleBoxService = purpleBoxService;
            _webContentsLoader = webContentsLoader;
            _lock = new object();
            _currentHomeContentState = WebContentState.Loading;
            // Starts at Loading, which a subscriber receives at once even before any browser has
            // loaded.
            _homeStateSubject = new BehaviorSubject<WebContentState>(_currentHomeContentState);
        }

        /// <summary>
        /// Raised when the home page's web interface has loaded.
        /// </summary>
        public event EventHandler WebInterfaceLoaded { add => _webInterfaceLoaded += value; remove => _webInterfaceLoaded -= value; }

        /// <summary>
        /// Loading while the home page loads, Loaded when it answered, Valid once its web interface
        /// has loaded; Invalid when it answered with an error, Timeout when it did not end in time.
        /// </summary>
        public IObservable<WebContentState> HomeStateObservable => _homeStateSubject.AsObservable();

        public void Reload(string browserContextName, string hostUri = null, bool needRefresh = true, bool needErrorAction = true, [CallerMemberName] string methodName = null)
        {
            _logHandler.Debug($"Reload {browserContextName} ({hostUri}) for {methodName}");
            // The continuation runs however the task ended; other contexts never touch the home
            // state.
            _webContentsLoader.InitializeAsync(browserContextName, needRefresh, hostUri).ContinueWith(task =>
            {
                // A false result, a fault or a cancellation of a Home reload sets Invalid unless
                // needErrorAction is false; for example, the loader returns false when CEF could
                // not be initialized, so the state becomes Invalid.
                if (needErrorAction && browserContextName == BrowserContextName.Home && !(task.Status == System.Threading.Tasks.TaskStatus.RanToCompletion && task.Result))
                    SetHomeState(WebContentState.Invalid);
            });
        }

        /// <summary>
        /// Always loads: the loader's LoadAsync passes needRefresh as true, and a null uri loads
        /// the context's set address.
        /// </summary>
        public System.Threading.Tasks.Task LoadAsync(string browserContextName, string uri) => _webContentsLoader.LoadAsync(browserContextName, uri);

        /// <summary>
        /// The home browser is loaded with its load events followed and the page's objects bound;
        /// the popup browser is made ready.
        /// </summary>
        public void InitializeAllBrowser()
        {
            // The loader runs the callback only on the browser's first load and before its address
            // is loaded, so the load events of that first load are already followed.
            _webContentsLoader.InitializeAsync(BrowserContextName.Home, false, null, browser =>
            {
                ObserveHomeBrowser(browser);
                RegisterJavascriptObjectRepositories(BrowserContextName.Home);
            });
            // The popup context is only initialized here, not loaded.
            GetContext(BrowserContextName.Popup).Initialize();
        }

        public void RegisterJavascriptObjectRepositories(string browserContextName)
        {
            var context = GetContext(browserContextName);
            // The context is initialized before its Browser is used.
            context.Initialize();
            var repository = context.Browser.JavascriptObjectRepository;
            // The IsBound checks make a repeated call for the same browser register each object
            // only once.
            if (!repository.IsBound(CALVENIXHomeBindObject.Name))
                repository.Register(CALVENIXHomeBindObject.Name, new CALVENIXHomeBindObject(browserContextName, _activeBuildService, _gameInfoManager, _gameChecker, _purpleBoxService, this));
            if (!repository.IsBound(CALVENIXInteractionBindObject.Name))
                repository.Register(CALVENIXInteractionBindObject.Name, new CALVENIXInteractionBindObject(_dimmingNativeService));
        }

        public void Navigate(string browserContextName, string homeUri, bool useMainThreadScheduler = true)
        {
            // The load is scheduled on the ReactiveUI main-thread scheduler; in neither branch is
            // the returned task awaited.
            if (useMainThreadScheduler)
                RxApp.MainThreadScheduler.Schedule(() => LoadAsync(browserContextName, homeUri));
            else
                LoadAsync(browserContextName, homeUri);
        }

        /// <summary>
        /// A known menu becomes the current one, showing the address; else the browser goes to the
        /// address, or to its default page.
        /// </summary>
        public void NavigateToMenuOrDefault(string browserContextName, string uri, string menuId)
        {
            // An empty menu id skips the lookup; an id with no badged menu also falls back to
            // plain navigation.
            var menu = string.IsNullOrEmpty(menuId) ? null : _navigationViewContext.GetBadgedMenu(menuId);
            if (menu != null)
                _navigationViewContext.SetCurrentMenu(menu, contentUri: uri);
            else
                Navigate(browserContextName, uri);
        }

        /// <summary>
        /// Only sets the address; it is loaded at the context's first load or at a load without an
        /// address.
        /// </summary>
        public void SetDefaultHomeUri(string browserContextName, string homeUri) => GetContext(browserContextName).Settings.Address = homeUri;

        /// <summary>
        /// When the home page goes to a game's lobby, that game's menu becomes the current one.
        /// </summary>
        public void OnAddressChanged(WebBrowserKey webBrowserKey, string uri)
        {
            _logHandler.Debug($"{webBrowserKey.Name} is on {uri}");
            // Only the home browser's own address counts, never a popup's. A path such as
            // /home/abc/lobby gives the game code abc; any other address is ignored.
            if (webBrowserKey.Name != BrowserContextName.Home || webBrowserKey.IsPopup || !PurpleWebValidator.TryGetLobbyGameCode(uri, out var gameCode))
                return;

            // The first of the game's menus becomes current; a code with no menu changes nothing.
            var gameMenu = _navigationViewContext.GetGameMenus(gameCode).FirstOrDefault();
            if (gameMenu != null)
                _navigationViewContext.SetCurrentMenu(gameMenu);
        }

        public bool GetIsBrowserInitialized(string browserContextName) => GetContext(browserContextName).IsInitialized;

        public void Refresh(string browserContextName, bool needErrorAction = false)
        {
            var context = GetContext(browserContextName);
            // An initialized browser reloads its current page. Otherwise the context goes through
            // the loader, which also sets up CEF and the first load; an error on Home is marked
            // only when needErrorAction is true, which it is not by default here.
            if (context.IsInitialized)
                context.Browser.Reload();
            else
                Reload(browserContextName, needErrorAction: needErrorAction);
        }

        /// <summary>
        /// A context without a browser does nothing.
        /// </summary>
        public void Back(string browserContextName) => GetContext(browserContextName).Browser?.Back();

        public void Forward(string browserContextName) => GetContext(browserContextName).Browser?.Forward();

        public void ClosePopup(string browserContextName, string popupName)
        {
            _logHandler.Debug($"{browserContextName} closes popup {popupName}");
            // Popups are keyed by their name alone, with the popup flag set, so the browser
            // context name only goes to the log.
            _chromiumWebBrowserManager.Remove(GetPopupKey(popupName));
        }

        public void OpenPopup(string browserContextName, string url, string popupName, int width, int height)
        {
            _logHandler.Debug($"{browserContextName} opens popup {popupName} ({width}x{height}) on {url}");
            // GetOrCreate reuses an open popup of the same name and loads the new address into it;
            // width and height only go to the log here.
            _chromiumWebBrowserManager.GetOrCreate(GetPopupKey(popupName)).Load(url);
        }

        public bool IsHomeContentError()
        {
            lock (_lock)
                return _currentHomeContentState == WebContentState.Invalid || _currentHomeContentState == WebContentState.Timeout;
        }

        public bool IsHomeContentValid()
        {
            lock (_lock)
                return _currentHomeContentState == WebContentState.Valid;
        }

        public void SettingBrowserHidden(string browserContextName, bool hidden)
        {
            // The pattern match skips a context whose browser is null or is not a WPF element.
            if (GetContext(browserContextName).Browser is UIElement element)
                element.Visibility = hidden ? Visibility.Hidden : Visibility.Visible;
        }

        public void Clear()
        {
            // The home load subscriptions are disposed first, so events from the browsers being
            // removed no longer reach the home state; the state then returns to Loading.
            _homeBrowserDisposable?.Dispose();
            _chromiumWebBrowserManager.Clear();
            SetHomeState(WebContentState.Loading);
        }

        public void SetWebInterfaceLoaded()
        {
            // Valid is set before the event is raised, so a handler that calls IsHomeContentValid
            // sees true.
            SetHomeState(WebContentState.Valid);
            _webInterfaceLoaded?.Invoke(this, EventArgs.Empty);
        }

        public void Dispose()
        {
            Clear();
            // Clear has already published a final Loading; OnCompleted then ends the stream for
            // subscribers before the subject is disposed.
            _homeStateSubject.OnCompleted();
            _homeStateSubject.Dispose();
        }

        /// <summary>
        /// A non-popup WPF key, so the same name always reaches the same context, which is made on
        /// first use.
        /// </summary>
        private WebBrowserContext GetContext(string browserContextName) => _chromiumWebBrowserManager.GetOrCreate(new WebBrowserKey(browserContextName, false, BrowserPlatform.Wpf));

        private static WebBrowserKey GetPopupKey(string popupName) => new WebBrowserKey(popupName, true, BrowserPlatform.Wpf);

        /// <summary>
        /// Follows the home browser's loads: each start is Loading, its end Loaded or Invalid, and
        /// a start with no end within the time limit Timeout.
        /// </summary>
        private void ObserveHomeBrowser(IWebBrowser browser)
        {
            var loadStarts = Observable.FromEventPattern<FrameLoadStartEventArgs>(x => browser.FrameLoadStart += x, x => browser.FrameLoadStart -= x);
            var loadEnds = Observable.FromEventPattern<FrameLoadEndEventArgs>(x => browser.FrameLoadEnd += x, x => browser.FrameLoadEnd -= x);
            // The subscriptions of an earlier home browser are disposed, so only the newest
            // browser drives the state.
            _homeBrowserDisposable?.Dispose();
            _homeBrowserDisposable = new CompositeDisposable(
                loadStarts.Subscribe(_ => SetHomeState(WebContentState.Loading)),
                loadEnds.Subscribe(x => SetHomeState(WebHelper.IsInvalidHttpStatusCode(x.EventArgs.HttpStatusCode) ? WebContentState.Invalid : WebContentState.Loaded)),
                loadStarts.Select(_ => loadEnds.Take(1).Select(_ => false).Timeout(TimeSpan.FromSeconds(WebBrowserTimeoutSeconds), Observable.Return(true)))
                          .Switch()
                          .Where(x => x)
                          .Subscribe(_ => SetHomeState(WebContentState.Timeout)));
        }

        private void SetHomeState(WebContentState state)
        {
            // OnNext is called outside the lock, so subscribers never run while the lock is held.
            lock (_lock)
                _currentHomeContentState = state;
            _homeStateSubject.OnNext(state);
        }
    }
}
