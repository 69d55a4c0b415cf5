/*
 * Runs the sign-up page for a session and can cancel it.
 */
using System.Threading.Tasks;

namespace ZalvoMex.Services.SignIn
{
    public interface ISignUpService
    {
        Task<SignUpResult> SignUpAsync(string signUpSession);

        void Cancel();
    }
}
