/*
 * Checks a finished login against its API gate before the user is kept; MainSignInService handles
 * a failure as a GateException.
 */
using ZalvoMex.Models;
using System.Threading.Tasks;
using Formula.Services.Platform.Data.Login;
using Formula.Services.Platform.Services;

namespace ZalvoMex.Services.SignIn
{
    public interface ISignInValidator
    {
        Task<SignInValidationResult> PostValidateAsync(LoginResult loginResult, ApiGate apiGate);
    }
}
