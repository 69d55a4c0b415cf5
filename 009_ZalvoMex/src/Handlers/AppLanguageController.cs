using System;
using Formula.Services.Log.Handlers;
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
    }
}
