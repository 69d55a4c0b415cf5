/*
 * Catches navigations to the custom purple scheme and turns the three return addresses into
 * callbacks. Create compares the address, minus its query and trailing slash, with the sign-in,
 * sign-up and identification return URIs, ignoring case. The sign-in return also passes on its
 * query's tokens, error code and ignore-error flag. Create always returns null, so no content is
 * served.
 */
using System;
using System.Net.Http.Headers;
using System.Web;
using CefSharp;
using ZalvoMex.Controls;
using ZalvoMex.Models;

namespace ZalvoMex.Cef.CefHandlers
{
    public partial class SchemeHandlerFactory : ISchemeHandlerFactory
    {
        private const string LoginTokenParamKey = "login_token";
        private const string AuthnTokenParamKey = "authn_token";
        private const string ErrorCodeParamKey = "errorCode";
        private const string IgnoreErrorParamKey = "ignore_error";
        public const string CustomScheme = "purple";
        public const string SignUpReturnUri = "purple://signup";
        public const string SignInReturnUri = "purple://signin";
        public const string IdentificationReturnUri = "purple://identity.example";
        private readonly Action<string, string, string, bool> _signInReturned;
        private readonly Action _signUpReturned;
        private readonly Action _identificationReturned;

        /// <summary>
        /// Takes what the web pages return: the sign-in page's login token, authn token, error code
        /// and ignore-error flag; the end of sign-up; the end of identification.
        /// </summary>
        public SchemeHandlerFactory(Action<string, string, string, bool> signInReturned, Action signUpReturned, Action identificationReturned)
        {
            _signInReturned = signInReturned;
            _signUpReturned = signUpReturned;
            _identificationReturned = identificationReturned;
        }

        /// <summary>
        /// Hands a return URI to its callback; nothing is served for it.
        /// </summary>
        public IResourceHandler Create(IBrowser browser, IFrame frame, string schemeName, IRequest request)
        {
            var uri = new Uri(request.Url);
            var returnUri = uri.GetLeftPart(UriPartial.Path).TrimEnd('/');
            if (string.Equals(returnUri, SignInReturnUri, StringComparison.OrdinalIgnoreCase))
            {
                var query = HttpUtility.ParseQueryString(uri.Query);
                // A missing key gives null. The flag is true only for a value that parses as true
                // in any case, so an absent or unparsable value means false.
                _signInReturned?.Invoke(query[LoginTokenParamKey], query[AuthnTokenParamKey], query[ErrorCodeParamKey], bool.TryParse(query[IgnoreErrorParamKey], out var ignoreError) && ignoreError);
            }
            else if (string.Equals(returnUri, SignUpReturnUri, StringComparison.OrdinalIgnoreCase))
                _signUpReturned?.Invoke();
            else if (string.Equals(returnUri, IdentificationReturnUri, StringComparison.OrdinalIgnoreCase))
                _identificationReturned?.Invoke();

            return null;
        }
    }
}
