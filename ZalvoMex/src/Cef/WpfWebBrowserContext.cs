/*
 * The WPF browser context. Its browser is this project's ChromiumWebBrowser, used directly as the
 * host. Configure and Dispose take the same lock, so a configuration cannot interleave with
 * disposal.
 */
using System;
using System.Reactive.Disposables;
using CefSharp;

namespace ZalvoMex.Cef
{
    public partial class WpfWebBrowserContext : WebBrowserContext
    {
        /// <summary>
        /// 96 is the baseline DPI, where one WPF unit is one pixel.
        /// </summary>
        private const int Dpi = 96;
        private readonly object _lock;
        private bool _disposed;
        /// <summary>
        /// Subscriptions tied to this context, disposed together with it.
        /// </summary>
        private CompositeDisposable _subscribes;

        public WpfWebBrowserContext(WebBrowserSettings settings) : base(settings)
        {
            _lock = new object();
            _subscribes = new CompositeDisposable();
        }

        protected override IWebBrowser CreateBrowser() => new ChromiumWebBrowser();

        /// <summary>
        /// The WPF browser is a control itself.
        /// </summary>
        protected override object GetBrowserHost() => Browser;

        protected override void ConfigureCore(Action<IWebBrowser> configAction)
        {
            lock (_lock)
            {
                // Creates the browser on demand, so an action is applied at once instead of being
                // queued.
                Initialize();
                configAction(Browser);
            }
        }

        public override void Dispose()
        {
            lock (_lock)
            {
                // A second Dispose returns here and leaves the base untouched.
                if (_disposed)
                    return;
                _disposed = true;
                _subscribes.Dispose();
                base.Dispose();
            }
        }
    }
}
