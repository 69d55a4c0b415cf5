using System;
using System.Windows;
using Formula.Core.Extensions;
using Formula.Domain;
using Formula.Services.Log.Handlers;

namespace ZalvoMex.Services.WebService
{
    public class WebContentsProvider
    {
        /// <summary>
        /// Relative paths for the site's pages.
        /// </summary>
        public const string Main = "/main";
        public const string Game = "/game";
        public const string Bundle = "/bundle";
        public const string Index = "/index";
        /// <summary>
        /// The auth token value is appended directly after this prefix.
        /// </summary>
        public const string IndexAuth = "/index?authnToken=";
        public const string Loading = "/loading";
        public const string WishList = "/favorite";
        public const string Cart = "/cart";
        private readonly Formula.Services.Log.Handlers.ILogHandler _logHandler;
        private readonly string _webHost;
        /// <summary>
        /// The authn token of the main user's web sign-in, which the next index takes (once).
        /// </summary>
        private string _authnToken;

        /// <summary>
        /// The web host (scheme and host) comes from the settings.
        /// </summary>
        public WebContentsProvider(string webHost, ILogHandler logHandler)
        {
            _webHost = (webHost ?? string.Empty).TrimEnd('/');
            _logHandler = logHandler;
        }

        /// <summary>
        /// The address of a page: a path is taken on the web host, a full address as it is; with
        /// none, the index, which the first time after a web sign-in signs the pages in with its authn token.
        /// </summary>
        public string GetUri(string uri)
        {
            if (string.IsNullOrEmpty(uri))
                return GetIndexUri(System.Threading.Interlocked.Exchange(ref _authnToken, null));
            return Uri.IsWellFormedUriString(uri, UriKind.Absolute) ? uri : _webHost + uri;
        }

        /// <summary>
        /// Keeps the authn token of the main user's sign-in (none for a sign-in without the web page).
        /// </summary>
        public void SetAuthnToken(string authnToken) => _authnToken = authnToken;

        /// <summary>
        /// The index page; with an authn token, the index that signs the web session in with it.
        /// </summary>
        public string GetIndexUri(string authnToken)
        {
            return string.IsNullOrEmpty(authnToken) ? GetUri(Index) : GetUri(IndexAuth + Uri.EscapeDataString(authnToken));
        }
    }
}
