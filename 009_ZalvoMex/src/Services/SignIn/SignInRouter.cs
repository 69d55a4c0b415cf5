using System;
using Formula.Domain;
using Formula.Services.Log.Handlers;

namespace ZalvoMex.Services.SignIn
{
    /// <summary>
    /// Chooses the session, token or restart step; Lazy builds only the step that is used.
    /// </summary>
    public class SignInRouter
    {
        private readonly Lazy<SessionSignInStep> _sessionSignInStep;
        private readonly Lazy<TokenSignInStep> _tokenSignInStep;
        private readonly Lazy<RestartSignInStep> _restartSignInStep;
    }
}
