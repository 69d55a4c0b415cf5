using CefSharp;
using CefSharp.Handler;
using Formula.Core.Handlers;
using ZalvoMex.Services.WebService;
using Splat;

namespace ZalvoMex.Cef.CefHandlers
{
    /// <summary>
    /// Same name as its CefSharp base, so the base class is written fully qualified.
    /// </summary>
    public abstract class DisplayHandler : CefSharp.Handler.DisplayHandler
    {
        private IWebContentsController _webContentsController;
        private readonly WebBrowserSettings _settings;
    }
}
