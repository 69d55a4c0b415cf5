using ZalvoMex.Models;
using ZalvoMex.Services.Game;
using ZalvoMex.Properties;
using Formula.Services.Log.Handlers;
using Formula.Services.Platform.Services;
using Formula.Services.Platform.Data;

namespace ZalvoMex.Services.SignIn
{
    /// <summary>
    /// Post-login checks for a sub-account, using the game user context.
    /// </summary>
    public class SubSignInValidator : SignInValidatorBase
    {
        private readonly IGameUserContext _gameUserContext;
        private readonly ILogHandler _logHandler;
    }
}
