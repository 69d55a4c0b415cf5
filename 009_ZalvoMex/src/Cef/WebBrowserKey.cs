using System;

namespace ZalvoMex.Cef
{
    public partial class WebBrowserKey : IEquatable<WebBrowserKey>
    {
        /// <summary>
        /// All fields are readonly, so a key never changes once made and stays valid as a
        /// dictionary key.
        /// </summary>
        private readonly string _name;
        private readonly bool _isPopup;
        private readonly BrowserPlatform _platform;
    }
}
