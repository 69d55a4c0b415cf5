/*
 * A request handler that holds the resource-request handler passed at construction, along with a
 * loading-state callback and log, URL and disposal state.
 */
using System;
using System.Runtime.CompilerServices;
using CefSharp;
using CefSharp.Handler;
using Formula.Services.Log.Handlers;
using ZalvoMex.Controls;
using ZalvoMex.Properties;
using ZalvoMex.Services;
using ZalvoMex.Services.Agent;
using Splat;
using Formula.Core.Handlers;
using System.Collections.Concurrent;

namespace ZalvoMex.Cef.CefHandlers
{
    public partial class MainRequestHandler : RequestHandler, IDisposable
    {
        /// <summary>
        /// Readonly, so this one resource handler stays fixed for the handler's lifetime.
        /// </summary>
        private readonly CefSharp.IResourceRequestHandler _resourceRequestHandler;
        private bool _disposed = false;
        private ILogHandler _logHandler;
        private string _url;
        private EventHandler<string> _loadingStateChanged;

        public MainRequestHandler(CefSharp.IResourceRequestHandler resourceRequestHandler)
        {
            _resourceRequestHandler = resourceRequestHandler;
        }

        /// <summary>
        /// May run any number of times. It only raises the flag and drops the callback; the
        /// resource-request handler is not disposed here.
        /// </summary>
        public void Dispose()
        {
            _disposed = true;
            _loadingStateChanged = null;
        }
    }
}
