/*
 * Holds two public static color values shared through ImeHandler.
 */
using CefSharp;

namespace ZalvoMex.Cef.CefHandlers
{
    public static class ImeHandler
    {
        #region Fields

        public static uint ColorUNDERLINE;
        public static uint ColorBKCOLOR;

        #endregion Fields
    }
}
