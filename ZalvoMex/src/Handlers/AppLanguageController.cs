/*
 * Controls the app's language. It finds the browser manager, the web contents controller and the
 * log handler through Splat on first use rather than at construction.
 */
using System;
using Formula.Services.Log.Handlers;
using Splat;
using ZalvoMex.Cef;
using ZalvoMex.Services.WebService;

namespace ZalvoMex.Handlers
{
    public sealed partial class AppLanguageController : IAppLanguageController
    {
        #region Fields

        private readonly Lazy<ChromiumWebBrowserManager> _chromiumWebBrowserManager;

        private readonly Lazy<IWebContentsController> _webContentsController;

        private readonly Lazy<ILogHandler> _logHandler;

        /// <summary>
        /// Set after the first initialization, so that repeat calls do nothing.
        /// </summary>
        private bool _initialized;

        #endregion

        /// <summary>
        /// Each Lazy resolves its service from the locator at its first Value, so services
        /// registered after this one, the browser services among them, are still found.
        /// </summary>
        public AppLanguageController()
        {
            _chromiumWebBrowserManager = new Lazy<ChromiumWebBrowserManager>(() => Locator.Current.GetService<ChromiumWebBrowserManager>());
            _webContentsController = new Lazy<IWebContentsController>(() => Locator.Current.GetService<IWebContentsController>());
            _logHandler = new Lazy<ILogHandler>(() => Locator.Current.GetService<ILogHandler>());
        }
    }
}
