/*
 * Signs the main user in with the session saved before a restart. The saved data is deleted before
 * the sign-in runs, whether or not that sign-in then succeeds.
 */
using System.Threading.Tasks;
using Formula.View.Core;
using ZalvoMex.Services.PurpleOn;
using ZalvoMex.Models;
using Formula.Services.Log.Handlers;

namespace ZalvoMex.Services.SignIn
{
    public class RestartSignInStep : SignInStepBase
    {
        private readonly IRestartSignInInfoService _restartSignInInfoService;

        public RestartSignInStep(INavigateService navigateService, IPurpleOnService purpleOnService, MainSignInService mainSignInService, ILogHandler logHandler,
                                 IRestartSignInInfoService restartSignInInfoService)
            : base(navigateService, purpleOnService, mainSignInService, logHandler)
        {
            _restartSignInInfoService = restartSignInInfoService;
        }

        /// <summary>
        /// What was saved before the restart is used once: the user signs in with the session kept for it.
        /// </summary>
        protected override async Task<SignInResult> SignInProcessAsync()
        {
            var signInSession = await _restartSignInInfoService.GetAsync().ConfigureAwait(false);
            // With nothing saved, the step fails with a message and the router moves on to its
            // next step.
            if (signInSession == null)
                return new SignInResult(null, "no restart sign-in");

            await _restartSignInInfoService.DeleteAsync().ConfigureAwait(false);
            return await MainSignInService.SignInAsync(signInSession).ConfigureAwait(false);
        }
    }
}
