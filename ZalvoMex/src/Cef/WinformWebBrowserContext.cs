/*
 * The WinForms browser context builds a CefSharp WinForms browser and wraps it in a
 * WindowsFormsHost for the WPF tree. A Configure call made before the browser exists is queued,
 * and CreateBrowser runs the queue on the new browser.
 */
using System;
using System.Windows.Forms.Integration;
using CefSharp;

namespace ZalvoMex.Cef
{
    public partial class WinformWebBrowserContext : WebBrowserContext
    {
        /// <summary>
        /// A multicast delegate, so the queued actions run in the order they were added.
        /// </summary>
        private Action<IWebBrowser> _configAction;
        private bool _disposed;
        /// <summary>
        /// WindowsFormsHost places the WinForms browser control into the WPF tree.
        /// </summary>
        private WindowsFormsHost _host;

        public WinformWebBrowserContext(WebBrowserSettings settings) : base(settings)
        {
        }

        protected override IWebBrowser CreateBrowser()
        {
            var browser = new CefSharp.WinForms.ChromiumWebBrowser();
            _configAction?.Invoke(browser);
            return browser;
        }

        /// <summary>
        /// The host is built once. It needs Browser to exist already, and Attach ensures that by
        /// calling Initialize first.
        /// </summary>
        protected override object GetBrowserHost() => _host ??= new WindowsFormsHost { Child = (CefSharp.WinForms.ChromiumWebBrowser)Browser };

        /// <summary>
        /// Kept for the browser when it is not created yet.
        /// </summary>
        protected override void ConfigureCore(Action<IWebBrowser> configAction)
        {
            if (Browser != null)
                configAction(Browser);
            else
                _configAction += configAction;
        }

        public override void Dispose()
        {
            if (_disposed)
                return;
            _disposed = true;
            // The host is disposed before the base clears the parent's content and disposes the
            // browser.
            _host?.Dispose();
            base.Dispose();
        }
    }
}
