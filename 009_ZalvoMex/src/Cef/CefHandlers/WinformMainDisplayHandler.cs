using System;
using System.Reactive.Disposables;
using System.Windows;
using System.Windows.Controls;
using CefSharp;
using ZalvoMex.Cef.CefHandlers.Response.Enum;
using ZalvoMex.Properties;
using FrameworkElement = System.Windows.FrameworkElement;
using msEnum = ZalvoMex.Models.WebControl.Enum;
using Size = System.Drawing.Size;

namespace ZalvoMex.Cef.CefHandlers
{
    public class WinformMainDisplayHandler : DisplayHandler
    {
        /// <summary>
        /// Readonly, so it is set once at construction.
        /// </summary>
        private readonly FullscreenModeChangeHandler _fullscreenModeChangeHandler;
    }
}
