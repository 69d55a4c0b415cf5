using Formula.Services.Platform.Data;

namespace ZalvoMex.Services.SignIn
{
    /// <summary>
    /// Outcome of the web login page: a session (with the authn token of the web session) on success, an error
    /// code and message otherwise.
    /// </summary>
    public class LoginWebSignInResult : ISignResult
    {
        private readonly string _session;
        private readonly int _errorCode;
        private readonly string _errorMessage;
        private readonly string _authnToken;

        public LoginWebSignInResult(string session, int errorCode, string errorMessage, string authnToken = null)
        {
            _session = session;
            _errorCode = errorCode;
            _errorMessage = errorMessage;
            _authnToken = authnToken;
        }

        public string Session => _session;

        public string AuthnToken => _authnToken;

        public int ErrorCode => _errorCode;

        public string ErrorMessage => _errorMessage;

        public bool IsSuccess => !string.IsNullOrEmpty(_session);
    }
}
