/*
 * Forwards CefSharp key events to two callbacks as Keys values: one runs before the page sees the
 * key and one after. Only RawKeyDown events reach the callbacks. Other event types, or a null
 * callback, return false, so CEF handles the key as usual.
 */
using System;
using System.Windows.Forms;
using CefSharp;
using ZalvoMex.Properties;
using ZalvoMex.Extensions;

namespace ZalvoMex.Cef.CefHandlers
{
    public partial class KeyBoardHandler : IKeyboardHandler
    {
        private readonly Func<Keys, bool> _onKeyEvent;
        private readonly Func<Keys, bool> _onPreKeyEvent;

        public KeyBoardHandler(Func<Keys, bool> onKeyEvent, Func<Keys, bool> onPreKeyEvent)
        {
            _onKeyEvent = onKeyEvent;
            _onPreKeyEvent = onPreKeyEvent;
        }

        /// <summary>
        /// A key press the callback takes is not passed on to the page.
        /// </summary>
        public bool OnPreKeyEvent(IWebBrowser chromiumWebBrowser, IBrowser browser, KeyType type, int windowsKeyCode, int nativeKeyCode, CefEventFlags modifiers, bool isSystemKey, ref bool isKeyboardShortcut)
        {
            // The Windows key code is cast straight to Keys with no modifier bits, so Ctrl+F
            // arrives as Keys.F.
            return type == KeyType.RawKeyDown && (_onPreKeyEvent?.Invoke((Keys)windowsKeyCode) ?? false);
        }

        public bool OnKeyEvent(IWebBrowser chromiumWebBrowser, IBrowser browser, KeyType type, int windowsKeyCode, int nativeKeyCode, CefEventFlags modifiers, bool isSystemKey)
        {
            return type == KeyType.RawKeyDown && (_onKeyEvent?.Invoke((Keys)windowsKeyCode) ?? false);
        }
    }
}
