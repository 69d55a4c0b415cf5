/*
 * A display handler base that reports each address change of its browser to the web contents
 * controller, under the key in its settings. The controller is looked up from Splat on the first
 * change and then reused.
 */
using CefSharp;
using CefSharp.Handler;
using Formula.Core.Handlers;
using ZalvoMex.Services.WebService;
using Splat;

namespace ZalvoMex.Cef.CefHandlers
{
    public abstract class DisplayHandler : CefSharp.Handler.DisplayHandler
    {
        private IWebContentsController _webContentsController;
        private readonly WebBrowserSettings _settings;

        protected DisplayHandler(WebBrowserSettings settings)
        {
            _settings = settings;
        }

        /// <summary>
        /// Tells the web contents controller the browser's new address.
        /// </summary>
        protected override void OnAddressChanged(IWebBrowser chromiumWebBrowser, AddressChangedEventArgs addressChangedArgs)
        {
            // If none is registered yet, the lookup gives null, the report is skipped, and the
            // lookup is tried again on the next change.
            _webContentsController ??= Locator.Current.GetService<IWebContentsController>();
            _webContentsController?.OnAddressChanged(_settings.Key, addressChangedArgs.Address);
        }
    }
}
