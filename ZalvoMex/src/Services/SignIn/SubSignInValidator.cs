using System.Threading.Tasks;
using Formula.Services.Platform.Data.Login;
using Formula.View.Core;
using ZalvoMex.Models;
using ZalvoMex.Services.Game;
using ZalvoMex.Properties;
using Formula.Services.Log.Handlers;
using Formula.Services.Platform.Services;
using Formula.Services.Platform.Data;

namespace ZalvoMex.Services.SignIn
{
    /// <summary>
    /// Post-login checks for a sub-account, using the game user context.
    /// </summary>
    public class SubSignInValidator : SignInValidatorBase
    {
        private readonly IGameUserContext _gameUserContext;
        private readonly ILogHandler _logHandler;

        public SubSignInValidator(ILogHandler logHandler, INavigateService navigateService, IGameUserContext gameUserContext) : base(logHandler, navigateService)
        {
            _logHandler = logHandler;
            _gameUserContext = gameUserContext;
        }

        /// <summary>
        /// The sub-account's session must give a token, as the main account's.
        /// </summary>
        public override async Task<SignInValidationResult> PostValidateAsync(LoginResult loginResult, ApiGate apiGate) =>
            new SignInValidationResult(await apiGate.GetTokenAsync().ConfigureAwait(false));

        /// <summary>
        /// A sub-account joins the main user's play: a global account's start is the main sign-in's to confirm.
        /// </summary>
        protected override Task<bool> ConfirmGlobalAccountStartAsync(LoginResult loginResult) => Task.FromResult(false);
    }
}
