/*
 * A CefSharp life-span handler subclass that holds a log handler field.
 */
using System.Windows;
using CefSharp;
using CefSharp.Handler;
using Formula.Services.Log.Handlers;
using ZalvoMex.Controls;
using ZalvoMex.Services;
using Splat;

namespace ZalvoMex.Cef.CefHandlers
{
    public class LifeSpanHandler : CefSharp.Handler.LifeSpanHandler
    {
        private ILogHandler _logHandler;
    }
}
