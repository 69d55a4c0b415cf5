using CefSharp;
using ZalvoMex.Cef;
using Formula.Infrastructure.Log;

namespace ZalvoMex.Services.WebService
{
    /// <summary>
    /// Loads web contents into browsers from the provider's addresses.
    /// </summary>
    public class WebContentsLoader : IWebContentsLoader
    {
        private readonly ChromiumWebBrowserManager _chromiumWebBrowserManager;
        private readonly Formula.Services.Log.Handlers.ILogHandler _logHandler;
        private readonly WebContentsProvider _webContentsProvider;
    }
}
