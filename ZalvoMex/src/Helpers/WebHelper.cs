/*
 * Holds constants for cookie and domain handling and decides which HTTP status codes count as a
 * failed page load. IsInvalidHttpStatusCode is a pure range check and makes no network request.
 */
using System.Net.NetworkInformation;
using System.Security.Cryptography.X509Certificates;
using System.Web;
using Formula.Core.Extensions;
using CefSharp;
using CefRequest = CefSharp.Request;
using ZalvoMex.Handlers;

namespace ZalvoMex.Helpers
{
    public static class WebHelper
    {
        private const string FacebookDomain = ".facebook.com";
        private const string FacebookUrl = "https://www.facebook.com";
        private const string GoogleDomain = ".google.com";
        private const string GoogleUrl = "https://www.google.com";
        private const string WelveLioDomain = ".welvelio.example";
        private const string WelveLioSessionCookie = "GPVLU";
        private const string WelveLioLimeCookie = "lime-jwt";
        private const string LocaleCookie = "locale";
        private const string WelveLioRegex = "welvelio.example|priravio.example|priravio-jp.example";
        private const string MailtoScheme = "mailto";
        private const int InvalidHttpStatusCodeMax = 599;
        private const int InvalidHttpStatusCodeMin = 400;
        private const int InvalidHttpStatusCodeZero = 0;
        private static IOpenBrowserHandler _browserHandler;

        /// <summary>
        /// A page answered with 400 to 599, or not at all, did not load.
        /// </summary>
        public static bool IsInvalidHttpStatusCode(int statusCode)
        {
            // 0 gives true, 302 gives false, 404 and 599 give true, and 600 gives false; both
            // bounds are inclusive.
            return statusCode == InvalidHttpStatusCodeZero || (statusCode >= InvalidHttpStatusCodeMin && statusCode <= InvalidHttpStatusCodeMax);
        }
    }
}
