using System;
using System.Windows;
using System.Windows.Controls;
using CefSharp;
using ZalvoMex.Cef.CefHandlers.Response.Enum;
using ZalvoMex.Controls;
using ZalvoMex.Properties;
using msEnum = ZalvoMex.Models.WebControl.Enum;

namespace ZalvoMex.Cef.CefHandlers
{
    /// <summary>
    /// Derives from this project's DisplayHandler, not from CefSharp's directly.
    /// </summary>
    public class MainDisplayHandler : DisplayHandler
    {
        private readonly WebBrowserContext _browserContext;
        private Window _wpfFullScreenForm;
        private ContentControl _parent;
    }
}
