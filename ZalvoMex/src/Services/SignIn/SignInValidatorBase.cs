/*
 * Base of the sign-in validators, holding the log and navigation services for subclasses. Each
 * subclass supplies the check after login and the answer on whether a global account may start.
 */
using System.Threading.Tasks;
using Formula.Core.Extensions;
using Formula.Domain;
using Formula.Services.Log.Handlers;
using Formula.Services.Platform.Data.Login;
using Formula.View.Core;
using ZalvoMex.Models;
using ZalvoMex.Properties;
using ZalvoMex.Services;
using ZalvoMex.Services.SelfUpdate;
using ZalvoMex.Views;
using ZalvoMex.Managers;
using Formula.Data.GameServices;
using ZalvoMex.Handlers;
using Formula.Services.Platform.Services;

namespace ZalvoMex.Services.SignIn
{
    public abstract class SignInValidatorBase : ISignInValidator
    {
        private readonly ILogHandler _logHandler;
        private readonly INavigateService _navigateService;

        protected SignInValidatorBase(ILogHandler logHandler, INavigateService navigateService)
        {
            _logHandler = logHandler;
            _navigateService = navigateService;
        }

        public abstract Task<SignInValidationResult> PostValidateAsync(Formula.Services.Platform.Data.Login.LoginResult loginResult, ApiGate apiGate);

        /// <summary>
        /// SubSignInValidator answers false here.
        /// </summary>
        protected abstract Task<bool> ConfirmGlobalAccountStartAsync(LoginResult loginResult);
    }
}
