using Formula.Domain;
using Formula.Services.Log.Handlers;
using Formula.Services.Platform.Data.Login;
using Formula.Services.Platform.Services;
using Formula.Services.Platform.Services.Factory;
using Formula.Services.Platform.Sts.Data;
using ZalvoMex.Managers;
using ZalvoMex.Models;
using ZalvoMex.Models.GameUsers;
using ZalvoMex.Services.Game;
using Formula.Core.Extensions;
using ZalvoMex.Infrastructure;

namespace ZalvoMex.Services.SignIn
{
    /// <summary>
    /// Sign-in service for sub-accounts; keeps the SubUser that is signed in.
    /// </summary>
    public class SubSignInService : SignInServiceBase
    {
        private readonly IGameContext _gameContext;
        private readonly IGameUserProvider _gameUserProvider;
        private readonly INcClientFactory _ncClientFactory;
        private readonly SubSignInValidator _subSignInValidator;
        private readonly ISubUserInfoService _subUserInfoService;
        private SubUser _subUser;
    }
}
