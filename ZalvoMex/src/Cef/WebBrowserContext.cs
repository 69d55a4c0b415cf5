using System;
using System.Windows.Controls;
using CefSharp;

namespace ZalvoMex.Cef
{
    public abstract partial class WebBrowserContext : IDisposable
    {
        /// <summary>
        /// Kept as uint because both values exceed the int range.
        /// </summary>
        private const uint GlobalPopupBackgroundColor = 4280295456u;
        private const uint NcvPopupBackgroundColor = 4279835164u;
        private IWebBrowser _browser;
        private readonly WebBrowserKey _key;
        private bool _isInitialized;
        private string _address;
        private string _title;
        private ContentControl _parent;
        private readonly WebBrowserSettings _settings;
        private EventHandler _browserCreatedHandler;

        protected WebBrowserContext(WebBrowserSettings settings)
        {
            _settings = settings;
            _key = settings.Key;
        }

        /// <summary>
        /// Raised once the browser is created and its handlers are set.
        /// </summary>
        public event EventHandler BrowserCreated { add => _browserCreatedHandler += value; remove => _browserCreatedHandler -= value; }

        public WebBrowserKey Key => _key;

        public WebBrowserSettings Settings => _settings;

        public IWebBrowser Browser => _browser;

        public bool IsInitialized => _isInitialized;

        /// <summary>
        /// The address the browser is on.
        /// </summary>
        public string Address => _address;

        /// <summary>
        /// Creates the browser once, with the handlers of the settings.
        /// </summary>
        public void Initialize()
        {
            if (_isInitialized)
                return;

            _browser = CreateBrowser();
            _browser.LifeSpanHandler = _settings.LifeSpanHandler;
            _browser.KeyboardHandler = _settings.KeyboardHandler;
            _browser.DisplayHandler = _settings.DisplayHandler;
            _browser.AddressChanged += (sender, e) => _address = e.Address;
            _isInitialized = true;
            _browserCreatedHandler?.Invoke(this, EventArgs.Empty);
        }

        public void Configure(Action<IWebBrowser> configAction) => ConfigureCore(configAction);

        /// <summary>
        /// Loads the address, or the settings' address when none is given.
        /// </summary>
        public void Load(string address = null)
        {
            Initialize();
            _browser.Load(address ?? _settings.Address);
        }

        /// <summary>
        /// Puts the browser's host into the parent control.
        /// </summary>
        public void Attach(ContentControl parent)
        {
            Initialize();
            _parent = parent;
            _parent.Content = GetBrowserHost();
        }

        public virtual void Dispose()
        {
            if (_parent != null)
                _parent.Content = null;
            _browser?.Dispose();
        }

        /// <summary>
        /// Each platform context, WinForms or WPF, builds its own browser and host.
        /// </summary>
        protected abstract IWebBrowser CreateBrowser();

        protected abstract object GetBrowserHost();

        protected abstract void ConfigureCore(Action<IWebBrowser> configAction);
    }
}
