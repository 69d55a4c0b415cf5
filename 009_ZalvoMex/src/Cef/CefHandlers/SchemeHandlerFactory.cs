using System.Net.Http.Headers;
using System.Web;
using CefSharp;
using ZalvoMex.Controls;
using ZalvoMex.Models;
using JSONWebToken = ZalvoMex.Utilities.JSONWebToken;

namespace ZalvoMex.Cef.CefHandlers
{
    public partial class SchemeHandlerFactory : ISchemeHandlerFactory
    {
        private const string LoginTokenParamKey = "login_token";
        private const string AuthnTokenParamKey = "authn_token";
        private const string ErrorCodeParamKey = "errorCode";
        private const string IgnoreErrorParamKey = "ignore_error";
        /// <summary>
        /// The return URIs below start with this scheme, so change them together.
        /// </summary>
        public const string CustomScheme = "purple";
        public const string SignUpReturnUri = "purple://signup";
        public const string SignInReturnUri = "purple://signin";
        public const string IdentificationReturnUri = "purple://identity.example";
    }
}
