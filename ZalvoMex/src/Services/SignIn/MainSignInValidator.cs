using System.Threading.Tasks;
using Formula.Services.Log.Handlers;
using Formula.Services.Platform.Data.Login;
using Formula.Services.Platform.Services;
using Formula.View.Core;
using ZalvoMex.Models;

namespace ZalvoMex.Services.SignIn
{
    /// <summary>
    /// Post-login checks for the main account.
    /// </summary>
    public class MainSignInValidator : SignInValidatorBase
    {
        public MainSignInValidator(ILogHandler logHandler, INavigateService navigateService) : base(logHandler, navigateService)
        {
        }

        /// <summary>
        /// The session the login made must give a token: one the platform refuses fails the sign-in.
        /// </summary>
        public override async Task<SignInValidationResult> PostValidateAsync(LoginResult loginResult, ApiGate apiGate) =>
            new SignInValidationResult(await apiGate.GetTokenAsync().ConfigureAwait(false));

        /// <summary>
        /// The login result names no account kind, so no start is taken for a global account's: the
        /// confirmation belongs to the sign-in view, which is not in the build.
        /// </summary>
        protected override Task<bool> ConfirmGlobalAccountStartAsync(LoginResult loginResult) => Task.FromResult(false);
    }
}
