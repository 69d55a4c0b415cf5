/*
 * The display handler that the browser manager gives each WPF browser context. The context's
 * settings go to the base class, so address changes are reported under that context's key.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using CefSharp;
using ZalvoMex.Controls;
using ZalvoMex.Properties;

namespace ZalvoMex.Cef.CefHandlers
{
    /// <summary>
    /// Derives from this project's DisplayHandler, not from CefSharp's directly.
    /// </summary>
    public class MainDisplayHandler : DisplayHandler
    {
        private readonly WebBrowserContext _browserContext;
        private Window _wpfFullScreenForm;
        private ContentControl _parent;

        /// <summary>
        /// Holds on to the context that builds it.
        /// </summary>
        public MainDisplayHandler(WebBrowserContext browserContext) : base(browserContext.Settings)
        {
            _browserContext = browserContext;
        }
    }
}
