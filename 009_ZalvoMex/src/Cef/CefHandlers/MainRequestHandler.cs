using System;
using System.Runtime.CompilerServices;
using CefSharp;
using CefSharp.Handler;
using Formula.Core.Logger;
using Formula.Services.Log.Handlers;
using ZalvoMex.Controls;
using ZalvoMex.Models.ACP;
using ZalvoMex.Models.WebControl;
using ZalvoMex.Properties;
using ZalvoMex.Resources.Messages;
using ZalvoMex.Services;
using ZalvoMex.Services.Agent;
using ZalvoMex.Services.Utilities;
using ZalvoMex.Utilities;
using ZalvoMex.Utilities.Pac;
using Splat;
using ZalvoMex.Services.Web;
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
    }
}
