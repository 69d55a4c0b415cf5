using System.Threading.Tasks;
using Formula.Core.Extensions;
using Formula.Services.Log.Handlers;
using ZalvoMex.Managers;
using ZalvoMex.Models;

namespace ZalvoMex.Services.SignIn
{
    /// <summary>
    /// Signs in again from saved UserInfo.
    /// </summary>
    public class UserInfoSignInWorkflow : SignInWorkflowBase<UserInfo>
    {
        private readonly IUserInfoService _userInfoService;

        public UserInfoSignInWorkflow(ISignInProvider signInProvider, IUserInfoService userInfoService) : base(signInProvider)
        {
            _userInfoService = userInfoService;
        }

        /// <summary>
        /// The API gate signs in with the user's saved session, the CLI gate with a token of the API
        /// gate. A session the platform no longer takes is deleted.
        /// </summary>
        public override async Task<SignInResult> SignInAsync(UserInfo signInInfo)
        {
            var userSession = await _userInfoService.GetSessionSecretAsync(signInInfo).ConfigureAwait(false);
            if (userSession == null)
                return new SignInResult(null, "no saved session");

            SignInResult result = await SignInProvider.SignInToApiGateAsync(signInInfo.UserId, userSession).ConfigureAwait(false);
            if (!result.IsSuccess)
            {
                await _userInfoService.DeleteSessionSecretAsync(signInInfo).ConfigureAwait(false);
                return result;
            }

            var cliGateResult = await SignInProvider.SignInToCliGateAsync(await SignInProvider.GetTokenFromApiGateAsync().ConfigureAwait(false)).ConfigureAwait(false);
            return cliGateResult.IsSuccess ? result : cliGateResult;
        }
    }
}
