/*
 * A resource request handler for the browser named at construction. It also holds a log handler, a
 * core property handler and the web contents controller.
 */
using System.Text.RegularExpressions;
using CefSharp;
using CefSharp.Handler;
using Formula.Core.Handlers;
using Formula.Services.Log.Handlers;
using ZalvoMex.Managers;
using ZalvoMex.Services.WebService;
using Splat;

namespace ZalvoMex.Cef.CefHandlers
{
    public class MainResourceRequestHandler : ResourceRequestHandler
    {
        private readonly string _browserName;
        /// <summary>
        /// Matches JavaScript MIME types in any case, for example application/javascript or
        /// application/x-javascript, but not text/javascript.
        /// </summary>
        private readonly Regex _mimeTypeRegex = new Regex(@"^(?:application)/(?:x-javascript|javascript|ecmascript)$", RegexOptions.Multiline | RegexOptions.Compiled | RegexOptions.IgnoreCase);
        private ICorePropertyHandler _corePropertyHandler;
        private ILogHandler _logHandler;
        private IWebContentsController _webContentsController;

        public MainResourceRequestHandler(string browserName)
        {
            _browserName = browserName;
        }
    }
}
