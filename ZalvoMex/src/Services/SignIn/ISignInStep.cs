/*
 * One way of signing in automatically, which the router runs in turn.
 */
using System.Threading.Tasks;

namespace ZalvoMex.Services.SignIn
{
    public interface ISignInStep
    {
        Task<SignInResult> ExecuteAsync();
    }
}
