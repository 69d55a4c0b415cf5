using System.Windows;
using CefSharp;

namespace ZalvoMex.Cef
{
    public class WebBrowserSettings
    {
        /// <summary>
        /// The key is fixed at construction, while the other settings can change afterwards.
        /// </summary>
        private readonly WebBrowserKey _key;
        private string _address;
        private bool _isEnabled;
        private Window _ownerWindow;
        private ILifeSpanHandler _lifeSpanHandler;
        private IKeyboardHandler _keyboardHandler;
        private IDisplayHandler _displayHandler;
    }
}
