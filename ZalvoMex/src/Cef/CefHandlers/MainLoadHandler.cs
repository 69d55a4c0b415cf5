/*
 * Extends LoadHandler with a saved load-start URL and handlers for the frame load start and end
 * events.
 */
using System;
using System.Windows;
using CefSharp;
using CefSharp.Handler;
using ZalvoMex.Controls;
using ZalvoMex.Models;
using ZalvoMex.Properties;
using ZalvoMex.Services;
using ZalvoMex.Services.Modules;

namespace ZalvoMex.Cef.CefHandlers
{
    public class MainLoadHandler : LoadHandler
    {
        private string _savedLoadStartUrl;
        private EventHandler<FrameLoadStartEventArgs> _frameLoadStart;
        private EventHandler<FrameLoadEndEventArgs> _frameLoadEnd;
    }
}
