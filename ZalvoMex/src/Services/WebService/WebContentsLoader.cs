/*
 * Prepares a named WPF browser through the browser manager and loads it with an address built by
 * WebContentsProvider. LoadAsync is InitializeAsync with a forced reload. Both first wait for CEF
 * initialization, and no browser is created when it fails.
 */
using System;
using System.Threading.Tasks;
using CefSharp;
using ZalvoMex.Cef;

namespace ZalvoMex.Services.WebService
{
    public class WebContentsLoader : IWebContentsLoader
    {
        private readonly ChromiumWebBrowserManager _chromiumWebBrowserManager;
        private readonly Formula.Services.Log.Handlers.ILogHandler _logHandler;
        private readonly WebContentsProvider _webContentsProvider;

        public WebContentsLoader(ChromiumWebBrowserManager chromiumWebBrowserManager, WebContentsProvider webContentsProvider, Formula.Services.Log.Handlers.ILogHandler logHandler)
        {
            _chromiumWebBrowserManager = chromiumWebBrowserManager;
            _webContentsProvider = webContentsProvider;
            _logHandler = logHandler;
        }

        /// <summary>
        /// Makes the context's browser once CEF is up; loads it the first time, on a refresh, or
        /// when an address is given. False when CEF could not be initialized.
        /// </summary>
        public async Task<bool> InitializeAsync(string browserContextName, bool needRefresh = true, string uri = null, Action<IWebBrowser> configureBeforeLoad = null)
        {
            // Checked on every call, before any browser is created.
            if (!await _chromiumWebBrowserManager.InitializeAsync())
            {
                _logHandler.WriteError($"CEF is not initialized; {browserContextName} is not loaded.");
                return false;
            }

            var context = _chromiumWebBrowserManager.GetOrCreate(new WebBrowserKey(browserContextName, false, BrowserPlatform.Wpf));
            // Read before anything is loaded, so the configure callback runs only for a browser
            // not yet initialized.
            var isFirstLoad = !context.IsInitialized;
            if (isFirstLoad && configureBeforeLoad != null)
                context.Configure(configureBeforeLoad);
            // Example: an initialized browser with needRefresh false and no uri is left as it is;
            // passing a uri or needRefresh reloads it.
            if (isFirstLoad || needRefresh || uri != null)
            {
                // Without a uri, the browser's configured address is used. GetUri puts a path on
                // the web host, and an empty address becomes the index page, which takes the
                // pending authn token once.
                var address = _webContentsProvider.GetUri(uri ?? context.Settings.Address);
                _logHandler.Debug($"{browserContextName} loads {address}");
                context.Load(address);
            }

            return true;
        }

        /// <summary>
        /// Always reloads; the bool from InitializeAsync is not surfaced through the plain Task.
        /// </summary>
        public Task LoadAsync(string browserContextName, string uri = null) => InitializeAsync(browserContextName, true, uri);
    }
}
