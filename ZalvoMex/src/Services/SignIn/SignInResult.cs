/*
 * Result of a gate sign-in: the login on success, a message on failure, and a cancel flag that
 * turns even a completed login into a failure.
 */
using Formula.Services.Platform.Data;
using Formula.Services.Platform.Data.Login;

namespace ZalvoMex.Services.SignIn
{
    public class SignInResult : ApiResultBase, ISignResult
    {
        private readonly LoginResult _loginResult;
        private bool _isCanceled;
        private readonly string _message;

        /// <summary>
        /// Example: (login, null, true) is a failure that still exposes LoginResult.
        /// </summary>
        public SignInResult(LoginResult loginResult, string message = null, bool isCanceled = false)
        {
            _loginResult = loginResult;
            _message = message;
            _isCanceled = isCanceled;
        }

        public LoginResult LoginResult => _loginResult;

        public string Message => _message;

        /// <summary>
        /// Succeeds when a login result came back and the sign-in was not cancelled.
        /// </summary>
        public bool IsSuccess => _loginResult != null && !_isCanceled;
    }
}
