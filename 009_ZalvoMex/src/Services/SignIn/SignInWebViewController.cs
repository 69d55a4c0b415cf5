using Formula.Services.Login;
using System;
using System.Web;
using System.Windows;
using Formula.Core.Extensions;
using Formula.Domain;
using Formula.Services.Log.Handlers;
using Formula.Services.Platform.Data.Login;
using ZalvoMex.BaseApi;
using ZalvoMex.Core.Enums;
using ZalvoMex.Messages;
using ZalvoMex.Properties;
using ZalvoMex.ViewModels;

namespace ZalvoMex.Services.SignIn
{
    /// <summary>
    /// Shows the web login for an account type and returns the page's result.
    /// </summary>
    public class SignInWebViewController : WebViewControllerBase<LoginWebSignInResult, AccountType, SignInResultMessage>
    {
        /// <summary>
        /// Lazy so the preload service is created only when first needed.
        /// </summary>
        private readonly Lazy<SignInWebPreloadService> _signInWebPreloadService;
    }
}
