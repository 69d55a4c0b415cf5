namespace ZalvoMex.Services
{
    using Formula.Core;
    using Formula.Localization;
    using Formula.Data.GameServices;
    using Formula.Services.Log.Handlers;
    using Formula.Domain;

    using ZalvoMex.Core.Extensions;
    using ZalvoMex.Infrastructure;
    using ZalvoMex.Managers;
    using ZalvoMex.Models;
    using ZalvoMex.Models.GameUsers;
    using ZalvoMex.Services.Game;
    using ZalvoMex.Services.SignIn;

    using GameInfo = Formula.Data.Game.GameInfo;

    public class GameArgumentsFactory : IGameArgumentsFactory
    {
        private const string NpAuthProviderCode = "np";
    }
}
