/*
 * Signs out of the api gate and the cli gate together, or forgets both sessions locally.
 * Task.WhenAll starts both sign-outs at once and finishes when both end, carrying any fault from
 * either.
 */
using System.Threading.Tasks;
using Formula.Services.Platform.Services;

namespace ZalvoMex.Services.SignIn
{
    public class AuthenticateService : IAuthenticateService
    {
        #region Field
        private readonly ApiGate _apiGate;
        private readonly CliGate _cliGate;
        #endregion

        public AuthenticateService(ApiGate apiGate, CliGate cliGate)
        {
            _apiGate = apiGate;
            _cliGate = cliGate;
        }

        public Task SignOutAsync() => Task.WhenAll(_apiGate.SignOutAsync(), _cliGate.SignOutAsync());

        /// <summary>
        /// Forgets both sessions without asking the platform, as after a kick.
        /// </summary>
        public void Reset()
        {
            _apiGate.Reset();
            _cliGate.Reset();
        }
    }
}
