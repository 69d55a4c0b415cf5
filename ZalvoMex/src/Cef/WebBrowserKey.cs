/*
 * An immutable key for a browser context. Two keys are equal when name, popup flag and platform
 * all match.
 */
using System;

namespace ZalvoMex.Cef
{
    public partial class WebBrowserKey : IEquatable<WebBrowserKey>
    {
        private readonly string _name;
        private readonly bool _isPopup;
        private readonly BrowserPlatform _platform;

        public WebBrowserKey(string name, bool isPopup, BrowserPlatform platform)
        {
            _name = name;
            _isPopup = isPopup;
            _platform = platform;
        }

        public string Name => _name;

        public bool IsPopup => _isPopup;

        public BrowserPlatform Platform => _platform;

        /// <summary>
        /// Names compare by ordinal, case-sensitive string equality, and two null names count as
        /// equal.
        /// </summary>
        public bool Equals(WebBrowserKey other) => other != null && _name == other._name && _isPopup == other._isPopup && _platform == other._platform;

        public override bool Equals(object obj) => Equals(obj as WebBrowserKey);

        /// <summary>
        /// Hashes the same three fields that Equals compares, so equal keys give equal hashes.
        /// </summary>
        public override int GetHashCode() => (_name, _isPopup, _platform).GetHashCode();
    }
}
