/*
 * Sign-in result that also carries a user session; SignInProvider builds it after signing in with
 * a saved session, with a renewed session made from the login, or null when the login failed.
 */
using Formula.Services.Platform.Data.Login;
using ZalvoMex.Models;

namespace ZalvoMex.Services.SignIn
{
    /// <summary>
    /// Sign-in result that also carries the user session.
    /// </summary>
    public class SessionSecretSignInResult : SignInResult
    {
        private UserSession _userSession;

        public SessionSecretSignInResult(LoginResult loginResult, UserSession userSession, string message = null, bool isCanceled = false) : base(loginResult, message, isCanceled)
        {
            _userSession = userSession;
        }

        public UserSession UserSession => _userSession;
    }
}
