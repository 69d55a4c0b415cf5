using Formula.Domain;
using ZalvoMex.Models;
using ZalvoMex.Managers;
using Formula.Services.Log.Data.Command;
using Formula.Services.Log.Handlers;
using Formula.Services.Platform.Data.Login;
using Formula.Services.Platform.Services;
using Formula.Services.Platform.Data.Login.Client;

namespace ZalvoMex.Services.SignIn
{
    /// <summary>
    /// Performs the platform login calls through the API gate and the client gate.
    /// </summary>
    public class SignInProvider : ISignInProvider
    {
        private readonly ApiGate _apiGate;
        private readonly CliGate _cliGate;
        private readonly ILogHandler _logHandler;
    }
}
