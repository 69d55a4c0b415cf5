// Stands in for CefSharp.Wpf's and CefSharp.WinForms' ChromiumWebBrowser: plain controls over the headless browser.
using System;
using CefSharp.Internals;

namespace CefSharp.Wpf
{
    public class ChromiumWebBrowser : System.Windows.Controls.Control, IWebBrowser
    {
        private readonly HeadlessBrowser _browser;

        public ChromiumWebBrowser() => _browser = new HeadlessBrowser(this);

        public event EventHandler<FrameLoadStartEventArgs> FrameLoadStart { add => _browser.FrameLoadStart += value; remove => _browser.FrameLoadStart -= value; }

        public event EventHandler<FrameLoadEndEventArgs> FrameLoadEnd { add => _browser.FrameLoadEnd += value; remove => _browser.FrameLoadEnd -= value; }

        public event EventHandler<AddressChangedEventArgs> AddressChanged { add => _browser.AddressChanged += value; remove => _browser.AddressChanged -= value; }

        public string Address => _browser.Address;

        public ILifeSpanHandler LifeSpanHandler { get; set; }

        public IKeyboardHandler KeyboardHandler { get; set; }

        public IDisplayHandler DisplayHandler { get; set; }

        public IJavascriptObjectRepository JavascriptObjectRepository => _browser.JavascriptObjectRepository;

        public void Load(string url) => _browser.Load(url);

        public void Reload() => _browser.Reload();

        public void Back() => _browser.Back();

        public void Forward() => _browser.Forward();

        public IBrowser GetBrowser() => _browser;

        public void Dispose()
        {
        }
    }
}

namespace CefSharp.WinForms
{
    public class ChromiumWebBrowser : System.Windows.Forms.Control, IWebBrowser
    {
        private readonly HeadlessBrowser _browser;

        public ChromiumWebBrowser(string address = null)
        {
            _browser = new HeadlessBrowser(this);
            if (!string.IsNullOrEmpty(address))
                _browser.Load(address);
        }

        public event EventHandler<FrameLoadStartEventArgs> FrameLoadStart { add => _browser.FrameLoadStart += value; remove => _browser.FrameLoadStart -= value; }

        public event EventHandler<FrameLoadEndEventArgs> FrameLoadEnd { add => _browser.FrameLoadEnd += value; remove => _browser.FrameLoadEnd -= value; }

        public event EventHandler<AddressChangedEventArgs> AddressChanged { add => _browser.AddressChanged += value; remove => _browser.AddressChanged -= value; }

        public string Address => _browser.Address;

        public ILifeSpanHandler LifeSpanHandler { get; set; }

        public IKeyboardHandler KeyboardHandler { get; set; }

        public IDisplayHandler DisplayHandler { get; set; }

        public IJavascriptObjectRepository JavascriptObjectRepository => _browser.JavascriptObjectRepository;

        public void Load(string url) => _browser.Load(url);

        public void Reload() => _browser.Reload();

        public void Back() => _browser.Back();

        public void Forward() => _browser.Forward();

        public IBrowser GetBrowser() => _browser;
    }
}
