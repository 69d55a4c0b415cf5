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

        public LoginWebSignInResult(string session, int errorCode, string errorMessage)
        {
            _session = session;
            _errorCode = errorCode;
            _errorMessage = errorMessage;
        }

        public string Session => _session;

        public int ErrorCode => _errorCode;

        public string ErrorMessage => _errorMessage;

        public bool IsSuccess => !string.IsNullOrEmpty(_session);
    }
}
