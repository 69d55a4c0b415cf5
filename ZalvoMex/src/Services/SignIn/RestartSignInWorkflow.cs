using System;
using System.Threading.Tasks;
using ZalvoMex.Models;

namespace ZalvoMex.Services.SignIn
{
    /// <summary>
    /// Signs in once with the session kept across a restart, apart from the saved sessions.
    /// </summary>
    public class RestartSignInWorkflow : SignInWorkflowBase<PurpleSignInSession>
    {
        public RestartSignInWorkflow(ISignInProvider signInProvider) : base(signInProvider)
        {
        }

        /// <summary>
        /// The API gate signs in with the session's sync token (the fingerprint), the CLI gate with a
        /// token of the API gate.
        /// </summary>
        public override async Task<SignInResult> SignInAsync(PurpleSignInSession signInInfo)
        {
            SignInResult result = await SignInProvider.SignInToApiGateAsync(signInInfo.UserInfo.UserId, new UserSession(signInInfo.FingerPrint, null, DateTime.Now)).ConfigureAwait(false);
            if (!result.IsSuccess)
                return result;

            var cliGateResult = await SignInProvider.SignInToCliGateAsync(await SignInProvider.GetTokenFromApiGateAsync().ConfigureAwait(false)).ConfigureAwait(false);
            return cliGateResult.IsSuccess ? result : cliGateResult;
        }
    }
}
