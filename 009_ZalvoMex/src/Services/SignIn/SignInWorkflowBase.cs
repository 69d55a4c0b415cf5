using ZalvoMex.Models;
using System.Threading.Tasks;

namespace ZalvoMex.Services.SignIn
{
    /// <summary>
    /// Sign-in workflow typed by the info it consumes.
    /// </summary>
    public abstract class SignInWorkflowBase<T> where T : ISignInInfo
    {
        private readonly ISignInProvider _signInProvider;

        public abstract Task<SignInResult> SignInAsync(T signInInfo);
    }
}
