/*
 * Base of the automatic sign-in steps. A subclass supplies the login in SignInProcessAsync.
 * ExecuteAsync then logs the outcome and writes SignedIn or NotSignedIn through the PurpleOn
 * service for every step run, whether it succeeded or not.
 */
using System.Threading.Tasks;
using System.Windows;
using Formula.View.Core;
using ZalvoMex.Handlers;
using ZalvoMex.Messages;
using ZalvoMex.Models;
using ZalvoMex.Services.Dialog;
using ZalvoMex.Services.PurpleOn;
using ZalvoMex.Services.SelfUpdate;
using ZalvoMex.ViewModels;
using ZalvoMex.ViewModels.Bases;
using Formula.Services.Log.Handlers;
using Formula.Agents.PurpleOn.Models;

namespace ZalvoMex.Services.SignIn
{
    public abstract class SignInStepBase : ISignInStep
    {
        private readonly INavigateService _navigateService;
        private readonly IPurpleOnService _purpleOnService;
        private readonly MainSignInService _mainSignInService;
        private readonly ILogHandler _logHandler;

        protected SignInStepBase(INavigateService navigateService, IPurpleOnService purpleOnService, MainSignInService mainSignInService, ILogHandler logHandler)
        {
            _navigateService = navigateService;
            _purpleOnService = purpleOnService;
            _mainSignInService = mainSignInService;
            _logHandler = logHandler;
        }

        /// <summary>
        /// Steps sign in through the shared main sign-in service, so a successful step ends with
        /// the main user set.
        /// </summary>
        protected MainSignInService MainSignInService => _mainSignInService;

        /// <summary>
        /// Runs the step's login, logs how it ended and tells the overlay agent through the shared memory.
        /// </summary>
        public async Task<SignInResult> ExecuteAsync()
        {
            var result = await SignInProcessAsync().ConfigureAwait(false);
            // The message is logged only for failures; GetType gives the concrete step's name.
            _logHandler.Debug($"[{GetType().Name}] {(result.IsSuccess ? "signed in" : "not signed in: " + result.Message)}");
            // Written after every step, so when several steps run, the last write reflects the
            // last step.
            _purpleOnService.WriteSignInResult(result.IsSuccess ? PurpleRunStatus.SignedIn : PurpleRunStatus.NotSignedIn);
            return result;
        }

        protected abstract Task<SignInResult>SignInProcessAsync();
    }
}
