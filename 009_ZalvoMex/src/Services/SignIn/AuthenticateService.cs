using Formula.Services.Platform.Services;

namespace ZalvoMex.Services.SignIn
{
    /// <summary>
    /// Signs out of the API gate and the CLI gate.
    /// </summary>
    public class AuthenticateService : IAuthenticateService
    {
        #region Field
        private readonly ApiGate _apiGate;
        private readonly CliGate _cliGate;
        #endregion
    }
}
