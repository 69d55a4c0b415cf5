/*
 * Builds the workflow that signs in with one kind of sign-in info, over the given provider and
 * user store.
 */
using ZalvoMex.Models;

namespace ZalvoMex.Services.SignIn
{
    public interface ISignInWorkflowFactory
    {
        SignInWorkflowBase<T> Create<T>(T signInInfo, ISignInProvider signInProvider, IUserInfoService userInfoService) where T : ISignInInfo;
    }
}
