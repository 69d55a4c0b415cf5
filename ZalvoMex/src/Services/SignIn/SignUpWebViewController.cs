using System;
using System.Threading.Tasks;
using Formula.Services.Log.Handlers;
using ZalvoMex.Messages;
using ZalvoMex.Services.WebService;

namespace ZalvoMex.Services.SignIn
{
    /// <summary>
    /// Shows the sign-up page for a sign-up session; the page's end (purple://signup) completes
    /// the sign-up of that session.
    /// </summary>
    public class SignUpWebViewController : WebViewControllerBase<SignUpResult, string, AuthResultMessageBase>
    {
        /// <summary>
        /// The sign-up page on the web host. The code names none: the launcher's own path.
        /// </summary>
        private const string SignUpPath = "/signup";
        private readonly WebContentsProvider _webContentsProvider;
        private string _signUpSession;

        public SignUpWebViewController(ILogHandler logHandler, IWebformPresenter webformPresenter, WebContentsProvider webContentsProvider)
            : base(logHandler, webformPresenter)
        {
            _webContentsProvider = webContentsProvider;
        }

        public override Task<SignUpResult> ShowAsync(string signUpSession)
        {
            _signUpSession = signUpSession;
            return ShowWebformAsync($"{_webContentsProvider.GetUri(SignUpPath)}?session={Uri.EscapeDataString(signUpSession ?? string.Empty)}", EmptyTitle);
        }

        public override void Complete(AuthResultMessageBase resultMsg)
        {
            SetResult(resultMsg.IsSuccess ? new SignUpResult(_signUpSession, 0, null) : new SignUpResult(null, 0, resultMsg.Error));
        }

        public override void Cancel() => SetResult(new SignUpResult(null, 0, null));

        protected override void WriteResultLog(SignUpResult result)
        {
            if (result.IsSuccess)
                LogHandler.Debug("[SignUpWebViewController] signed up");
            else
                LogHandler.WriteError($"[SignUpWebViewController] sign-up ended: {result.ErrorMessage}");
        }
    }
}
