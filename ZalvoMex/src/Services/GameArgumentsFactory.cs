namespace ZalvoMex.Services
{
    using System.Threading.Tasks;

    using Formula.Core;
    using Formula.Data.GameServices;
    using Formula.Services.Log.Handlers;
    using Formula.Domain;

    using ZalvoMex.Infrastructure;
    using ZalvoMex.Managers;
    using ZalvoMex.Models;
    using ZalvoMex.Models.GameUsers;
    using ZalvoMex.Services.Game;
    using ZalvoMex.Services.SignIn;
    using ZalvoMex.Services.UpdateSystem;

    using GameInfo = Formula.Data.Game.GameInfo;

    public class GameArgumentsFactory : IGameArgumentsFactory
    {
        private const string NpAuthProviderCode = "np";

        private readonly IUpdateInfoChecker _updateInfoChecker;

        public GameArgumentsFactory(IUpdateInfoChecker updateInfoChecker)
        {
            _updateInfoChecker = updateInfoChecker;
        }

        /// <summary>
        /// The game's arguments for its user: the game argument of the update server's service info, the
        /// user's record and account, the access token the platform gave for the game (the NP auth
        /// provider's), and the store's exchange token as the link key. The files name no source of the
        /// game server's address, the pod or the play time, which stay unset, and GameArgumentsInfo holds
        /// no level for updatedLevel.
        /// </summary>
        public async Task<GameArgumentsInfo> CreateAsync(GameInfo gameInfo, GameUser gameUser, string authToken, string storeExchangeToken, int updatedLevel)
        {
            var gameExecutionInfo = await _updateInfoChecker.GetGameExecutionInfoAsync(gameInfo.UpdateInfo).ConfigureAwait(false);
            return new GameArgumentsInfo(gameInfo.GameId, null, null, NpAuthProviderCode, gameUser.PurpleUser?.Info, authToken,
                                         storeExchangeToken, null, 0, gameUser.UserId, null, null, gameExecutionInfo?.GameArgument);
        }
    }
}
