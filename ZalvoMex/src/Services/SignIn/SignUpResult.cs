/*
 * Outcome of the sign-up page: a session on success, or an error code and message.
 */
using Formula.Services.Platform.Data;

namespace ZalvoMex.Services.SignIn
{
    public class SignUpResult : ISignResult
    {
        private readonly string _session;
        private readonly string _errorMessage;
        private readonly int _errorCode;

        public SignUpResult(string session, int errorCode, string errorMessage)
        {
            _session = session;
            _errorCode = errorCode;
            _errorMessage = errorMessage;
        }

        public string ErrorMessage => _errorMessage;

        /// <summary>
        /// A null or empty session counts as a failure, whatever the error code.
        /// </summary>
        public bool IsSuccess => !string.IsNullOrEmpty(_session);
    }
}
