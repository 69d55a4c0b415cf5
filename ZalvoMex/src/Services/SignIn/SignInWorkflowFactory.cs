using System;
using ZalvoMex.Models;

namespace ZalvoMex.Services.SignIn
{
    /// <summary>
    /// Makes the workflow for the kind of sign-in info: a saved user signs in with its session, the
    /// user kept across a restart with the session kept for it.
    /// </summary>
    public class SignInWorkflowFactory : ISignInWorkflowFactory
    {
        public SignInWorkflowBase<T> Create<T>(T signInInfo, ISignInProvider signInProvider, IUserInfoService userInfoService) where T : ISignInInfo
        {
            if (typeof(T) == typeof(UserInfo))
                return (SignInWorkflowBase<T>)(object)new UserInfoSignInWorkflow(signInProvider, userInfoService);
            if (typeof(T) == typeof(PurpleSignInSession))
                return (SignInWorkflowBase<T>)(object)new RestartSignInWorkflow(signInProvider);
            throw new NotSupportedException($"No sign-in workflow for {typeof(T).Name}");
        }
    }
}
