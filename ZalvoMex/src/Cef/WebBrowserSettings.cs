/*
 * Holds one browser's settings under its key. These are the address loaded when none is given, and
 * the life-span, keyboard and display handlers that the context assigns when it creates the
 * browser. There are also fields for an enabled flag and an owner window.
 */
using System.Windows;
using CefSharp;

namespace ZalvoMex.Cef
{
    public class WebBrowserSettings
    {
        private readonly WebBrowserKey _key;
        private string _address;
        private bool _isEnabled;
        private Window _ownerWindow;
        private ILifeSpanHandler _lifeSpanHandler;
        private IKeyboardHandler _keyboardHandler;
        private IDisplayHandler _displayHandler;

        public WebBrowserSettings(WebBrowserKey key)
        {
            _key = key;
        }

        public WebBrowserKey Key => _key;

        /// <summary>
        /// The address the browser loads when it is given none.
        /// </summary>
        public string Address { get => _address; set => _address = value; }

        public ILifeSpanHandler LifeSpanHandler { get => _lifeSpanHandler; set => _lifeSpanHandler = value; }

        public IKeyboardHandler KeyboardHandler { get => _keyboardHandler; set => _keyboardHandler = value; }

        /// <summary>
        /// For a WPF context the manager sets this to the main display handler.
        /// </summary>
        public IDisplayHandler DisplayHandler { get => _displayHandler; set => _displayHandler = value; }
    }
}
