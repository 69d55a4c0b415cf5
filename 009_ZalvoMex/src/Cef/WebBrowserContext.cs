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

        /// <summary>
        /// Each platform context, WinForms or WPF, builds its own browser and host.
        /// </summary>
        protected abstract IWebBrowser CreateBrowser();

        protected abstract object GetBrowserHost();

        protected abstract void ConfigureCore(Action<IWebBrowser> configAction);
    }
}
