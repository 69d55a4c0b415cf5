using Formula.Services.Platform.Data;

namespace ZalvoMex.Services.SignIn
{
    /// <summary>
    /// Outcome of the web login page: a session on success, an error code and message otherwise.
    /// </summary>
    public class LoginWebSignInResult : ISignResult
    {
        private readonly string _session;
        private readonly int _errorCode;
        private readonly string _errorMessage;
    }
}
