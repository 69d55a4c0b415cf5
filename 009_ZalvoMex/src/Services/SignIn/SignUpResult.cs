using Formula.Services.Platform.Data;

namespace ZalvoMex.Services.SignIn
{
    /// <summary>
    /// Outcome of sign-up: a session on success, an error code and message otherwise.
    /// </summary>
    public class SignUpResult : ISignResult
    {
        private readonly string _session;
        private readonly string _errorMessage;
        private readonly int _errorCode;

        public bool IsSuccess => !string.IsNullOrEmpty(_session);
    }
}
