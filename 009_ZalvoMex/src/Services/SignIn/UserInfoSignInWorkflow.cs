using Formula.Core.Extensions;
using Formula.Services.Log.Data.Command;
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
    }
}
