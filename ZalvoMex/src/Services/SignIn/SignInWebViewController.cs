using System;
using System.Threading.Tasks;
using System.Web;
using System.Windows;
using Formula.Core.Extensions;
using Formula.Domain;
using Formula.Services.Log.Handlers;
using Formula.Services.Platform.Data.Login;
using ZalvoMex.Core.Enums;
using ZalvoMex.Messages;
using ZalvoMex.Properties;
using ZalvoMex.Services.WebService;
using ZalvoMex.ViewModels;

namespace ZalvoMex.Services.SignIn
{
    /// <summary>
    /// Shows the web login for an account type and returns the page's result.
    /// </summary>
    public class SignInWebViewController : WebViewControllerBase<LoginWebSignInResult, AccountType, SignInResultMessage>, ISignInWebViewController
    {
        /// <summary>
        /// The sign-in page on the web host. The code names none: the launcher's own path.
        /// </summary>
        private const string SignInPath = "/signin";
        private readonly WebContentsProvider _webContentsProvider;
        /// <summary>
        /// Lazy so the preload service is created only when first needed.
        /// </summary>
        private readonly Lazy<SignInWebPreloadService> _signInWebPreloadService;

        public SignInWebViewController(ILogHandler logHandler, IWebformPresenter webformPresenter, WebContentsProvider webContentsProvider,
                                       Lazy<SignInWebPreloadService> signInWebPreloadService)
            : base(logHandler, webformPresenter)
        {
            _webContentsProvider = webContentsProvider;
            _signInWebPreloadService = signInWebPreloadService;
        }

        /// <summary>
        /// Opens the sign-in page for the account type.
        /// </summary>
        public override Task<LoginWebSignInResult> ShowAsync(AccountType accountType)
        {
            return ShowWebformAsync($"{_webContentsProvider.GetUri(SignInPath)}?accountType={(int)accountType}", EmptyTitle);
        }

        /// <summary>
        /// The page's login token is the session, with the authn token of the web session; an error code it asks to
        /// ignore ends the sign-in with no message.
        /// </summary>
        public override void Complete(SignInResultMessage resultMsg)
        {
            int.TryParse(resultMsg.Error, out var errorCode);
            SetResult(resultMsg.IsSuccess
                ? new LoginWebSignInResult(resultMsg.LoginToken, 0, null, resultMsg.AuthnToken)
                : new LoginWebSignInResult(null, errorCode, resultMsg.IgnoreError ? null : resultMsg.Error));
        }

        public override void Cancel() => SetResult(new LoginWebSignInResult(null, 0, null));

        protected override void WriteResultLog(LoginWebSignInResult result)
        {
            if (result.IsSuccess)
                LogHandler.Debug("[SignInWebViewController] signed in on the web");
            else
                LogHandler.WriteError($"[SignInWebViewController] web sign-in ended: {result.ErrorCode} {result.ErrorMessage}");
        }
    }
}
