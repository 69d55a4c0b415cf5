/*
 * A request handler subclass that counts render process recoveries, with a limit constant of
 * three.
 */
using CefSharp;
using CefSharp.Handler;
using System.Reactive.Disposables;
using System.Runtime.CompilerServices;
using System.Windows;
using ZalvoMex.Extensions;
using ZalvoMex.Services;
using Formula.Core.Handlers;
using Formula.Services.Log.Handlers;
using ZalvoMex.Services.Modules;
using Splat;

namespace ZalvoMex.Cef.CefHandlers
{
    public class RequestHandler : CefSharp.Handler.RequestHandler
    {
        private const int MaxRenderProcessRecoveryCount = 3;
        private int _renderProcessRecoveryCount;
    }
}
