using System;
using System.Windows;
using Formula.Core.Extensions;
using Formula.Domain;
using Formula.Services.Log.Handlers;
using ZalvoMex.Models.Web;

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
    }
}
