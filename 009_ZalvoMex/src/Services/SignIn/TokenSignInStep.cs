using ZalvoMex.Models;
using Formula.Services.Log.Handlers;

namespace ZalvoMex.Services.SignIn
{
    public class TokenSignInStep : SignInStepBase
    {
        /// <summary>
        /// Provider code sent with the token login.
        /// </summary>
        private readonly string _providerCode;
    }
}
