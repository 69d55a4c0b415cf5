/*
 * Opens the sign-up web form for a session through its controller and lets the caller cancel it.
 */
using System.Threading.Tasks;
using Microsoft.Win32;
using ZalvoMex.Messages;
using ZalvoMex.Properties;
using ZalvoMex.ViewModels;
using Formula.Core.Extensions;
using Formula.Domain;
using Formula.Services.Log.Handlers;

namespace ZalvoMex.Services.SignIn
{
    public class SignUpService : ISignUpService
    {
        private readonly ILogHandler _logHandler;
        private readonly SignUpWebViewController _signUpWebViewController;

        public SignUpService(ILogHandler logHandler, SignUpWebViewController signUpWebViewController)
        {
            _logHandler = logHandler;
            _signUpWebViewController = signUpWebViewController;
        }

        /// <summary>
        /// The sign-up page of the session ends the sign-up.
        /// </summary>
        public Task<SignUpResult> SignUpAsync(string signUpSession)
        {
            _logHandler.Debug("[SignUpService] sign-up");
            // Returns the controller's task directly, so a caller awaiting it gets whatever result
            // the page gives.
            return _signUpWebViewController.ShowAsync(signUpSession);
        }

        /// <summary>
        /// Cancelling goes straight to the controller.
        /// </summary>
        public void Cancel() => _signUpWebViewController.Cancel();
    }
}
