/*
 * Automatic sign-in step that uses the token given at start, through the main sign-in service.
 */
using System.Threading.Tasks;
using Formula.View.Core;
using ZalvoMex.Services.PurpleOn;
using ZalvoMex.Models;
using Formula.Services.Log.Handlers;

namespace ZalvoMex.Services.SignIn
{
    public class TokenSignInStep : SignInStepBase
    {
        private readonly string _providerCode;

        private readonly TokenSignInInfo _tokenSignInInfo;

        public TokenSignInStep(INavigateService navigateService, IPurpleOnService purpleOnService, MainSignInService mainSignInService, ILogHandler logHandler,
                               TokenSignInInfo tokenSignInInfo, string providerCode)
            : base(navigateService, purpleOnService, mainSignInService, logHandler)
        {
            _tokenSignInInfo = tokenSignInInfo;
            _providerCode = providerCode;
        }

        /// <summary>
        /// The token the start was given signs in; without one the step does not sign in.
        /// </summary>
        protected override Task<SignInResult> SignInProcessAsync() =>
            _tokenSignInInfo == null ? Task.FromResult(new SignInResult(null, "no token")) : MainSignInService.SignInAsync(_tokenSignInInfo);
    }
}
