using ZalvoMex.Models;
using ZalvoMex.Services.Task;
using Formula.Services.Log.Handlers;

namespace ZalvoMex.Services.SignIn
{
    /// <summary>
    /// Sign-in step that uses saved restart sign-in information.
    /// </summary>
    public class RestartSignInStep : SignInStepBase
    {
        private readonly IRestartSignInInfoService _restartSignInInfoService;
    }
}
