/*
 * Base of the workflows that sign in from one kind of sign-in info; each workflow makes its gate
 * calls through the provider it was given when it was made.
 */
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

        protected SignInWorkflowBase(ISignInProvider signInProvider)
        {
            _signInProvider = signInProvider;
        }

        protected ISignInProvider SignInProvider => _signInProvider;

        public abstract Task<SignInResult> SignInAsync(T signInInfo);
    }
}
