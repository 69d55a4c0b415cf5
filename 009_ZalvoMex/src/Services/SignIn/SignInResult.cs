using Formula.Services.Platform.Data;
using Formula.Services.Platform.Data.Login;

namespace ZalvoMex.Services.SignIn
{
    /// <summary>
    /// Carries the login result, a cancel flag and a message beside the base API result.
    /// </summary>
    public class SignInResult : ApiResultBase, ISignResult
    {
        private readonly LoginResult _loginResult;
        private bool _isCanceled;
        private readonly string _message;

        /// <summary>
        /// Succeeds when a login result came back and the sign-in was not cancelled.
        /// </summary>
        public bool IsSuccess => _loginResult != null && !_isCanceled;
    }
}
