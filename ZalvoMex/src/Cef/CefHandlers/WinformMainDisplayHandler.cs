/*
 * The display handler for WinForms browsers. It keeps the fullscreen-mode handler it is given and
 * passes the settings to the base class, which reports address changes under the settings' key.
 */
using System;
using System.Reactive.Disposables;
using System.Windows;
using System.Windows.Controls;
using CefSharp;
using ZalvoMex.Properties;
using FrameworkElement = System.Windows.FrameworkElement;
using Size = System.Drawing.Size;

namespace ZalvoMex.Cef.CefHandlers
{
    public class WinformMainDisplayHandler : DisplayHandler
    {
        /// <summary>
        /// Readonly, so it is set once at construction.
        /// </summary>
        private readonly FullscreenModeChangeHandler _fullscreenModeChangeHandler;

        public WinformMainDisplayHandler(WebBrowserSettings settings, FullscreenModeChangeHandler fullscreenModeChangeHandler) : base(settings)
        {
            _fullscreenModeChangeHandler = fullscreenModeChangeHandler;
        }
    }
}
