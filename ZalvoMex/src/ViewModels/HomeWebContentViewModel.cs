/*
 * Hosts the home page's browser and decides when the simple start page replaces it. While
 * activated, it copies the web contents controller's home state into WebContentState on the UI
 * thread. It also refreshes the home content when the window comes back from the tray with that
 * content in error. Navigation requests made before Attach are held in _targetUri and sent once
 * the browser is attached, with a null target falling back to HomeUri. IsSimpleStart is recomputed
 * whenever UseSimpleStart or WebContentState changes.
 */
using System;
using System.Reactive.Disposables;
using System.Reactive.Linq;
using System.Windows.Controls;
using ReactiveUI;
using ZalvoMex.Cef;
using ZalvoMex.Core.Enums;
using ZalvoMex.Services;
using ZalvoMex.Services.WebService;

namespace ZalvoMex.ViewModels
{
    public class HomeWebContentViewModel : PurpleWebContentViewModelBase
    {
        private bool _isSimpleStart;
        private bool _useSimpleStart;
        private WebContentState _webContentState;

        private string _homeUri;

        /// <summary>
        /// The three services are wrapped in Lazy so they are resolved on first use rather than at
        /// construction.
        /// </summary>
        private readonly Lazy<ChromiumWebBrowserManager> _chromiumWebBrowserManager;
        private readonly Lazy<IWebContentsController> _webContentsController;
        private readonly Lazy<ISystemTrayService> _systemTrayService;

        /// <summary>
        /// The latest navigation requested while no browser was attached; cleared once it is sent.
        /// </summary>
        private string _targetUri;

        public HomeWebContentViewModel(Lazy<ChromiumWebBrowserManager> chromiumWebBrowserManager, Lazy<IWebContentsController> webContentsController,
                                       Lazy<ISystemTrayService> systemTrayService)
        {
            _chromiumWebBrowserManager = chromiumWebBrowserManager;
            _webContentsController = webContentsController;
            _systemTrayService = systemTrayService;
            this.WhenActivated(disposables =>
            {
                // Observed on the UI thread because the setter raises notifications for bound
                // properties and recomputes IsSimpleStart.
                _webContentsController.Value.HomeStateObservable.ObserveOn(RxApp.MainThreadScheduler).Subscribe(x => WebContentState = x).DisposeWith(disposables);
                // Back from the tray, a home page that failed is loaded again.
                Observable.FromEventPattern(h => _systemTrayService.Value.Normalized += h, h => _systemTrayService.Value.Normalized -= h)
                          .Where(_ => _webContentsController.Value.IsHomeContentError())
                          .Subscribe(_ => _webContentsController.Value.Refresh(BrowserContextName.Home, true)).DisposeWith(disposables);
            });
        }

        /// <summary>
        /// The simple start page shows instead of the home page while it may be used and the home
        /// page failed to load.
        /// </summary>
        public bool IsSimpleStart { get => _isSimpleStart; private set => this.RaiseAndSetIfChanged(ref _isSimpleStart, value); }

        public bool UseSimpleStart
        {
            get => _useSimpleStart;
            set
            {
                this.RaiseAndSetIfChanged(ref _useSimpleStart, value);
                UpdateSimpleStart();
            }
        }

        public WebContentState WebContentState
        {
            get => _webContentState;
            private set
            {
                this.RaiseAndSetIfChanged(ref _webContentState, value);
                UpdateSimpleStart();
            }
        }

        /// <summary>
        /// Puts the home browser into the view's host and opens the page waiting for it.
        /// </summary>
        public void Attach(ContentControl parent)
        {
            // The browser is looked up by its key, so repeated attaches reuse the same home
            // browser.
            _chromiumWebBrowserManager.Value.GetOrCreate(new WebBrowserKey(BrowserContextName.Home, false, BrowserPlatform.Wpf)).Attach(parent);
            // IsAttached is set before the navigate call so the held request goes out now rather
            // than staying queued.
            IsAttached = true;
            NavigateIfAttached();
        }

        protected override void Navigate(string uri)
        {
            // A later request overwrites an earlier one still waiting, so only the last request
            // made before attaching is loaded.
            _targetUri = uri;
            NavigateIfAttached();
        }

        private void NavigateIfAttached()
        {
            if (!IsAttached)
                return;

            // With no pending target this loads HomeUri. Clearing the target afterwards means a
            // later attach loads HomeUri again instead of replaying an old request.
            _webContentsController.Value.Navigate(BrowserContextName.Home, _targetUri ?? HomeUri);
            _targetUri = null;
        }

        /// <summary>
        /// Example: UseSimpleStart is true and the state becomes Timeout, so this gives true. Any
        /// state other than Invalid or Timeout, or UseSimpleStart false, gives false.
        /// </summary>
        private void UpdateSimpleStart() => IsSimpleStart = _useSimpleStart && (_webContentState == WebContentState.Invalid || _webContentState == WebContentState.Timeout);
    }
}
