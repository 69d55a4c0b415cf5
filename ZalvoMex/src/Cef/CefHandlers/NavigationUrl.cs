/*
 * Holds a URL and a popup flag, both fixed at construction, plus a repeat flag that can change.
 */
using ZalvoMex.Core.Enums;

namespace ZalvoMex.Cef.CefHandlers
{
    /// <summary>
    /// NavigationUrl
    /// </summary>
    public class NavigationUrl
    {
        #region Fields

        private readonly string _url;
        
        private readonly bool _isPopup;
        
        private bool _isRepeat;

        #endregion Fields
    }
}
