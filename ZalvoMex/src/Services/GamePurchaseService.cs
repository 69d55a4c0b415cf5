/*
 * Forwards purchase queries to the platform's ApiGate and reports gateway failures through the
 * injected log handler. Only the single-game purchase check recovers from a GateException; the
 * package-info and purchased-game calls let errors reach the caller.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Formula.Data.Game;
using Formula.Services.Platform.Data;
using Formula.Services.Platform.Exceptions;
using Formula.Services.Log.Handlers;
using Formula.Services.Platform.Services;

namespace ZalvoMex.Services
{
    public partial class GamePurchaseService : IGamePurchaseService
    {
        private readonly Formula.Services.Platform.Services.ApiGate _apiGate;
        private readonly Formula.Services.Log.Handlers.ILogHandler _logHandler;

        public GamePurchaseService(ApiGate apiGate, ILogHandler logHandler)
        {
            _apiGate = apiGate;
            _logHandler = logHandler;
        }

        /// <summary>
        /// The platform's answer; a game whose purchase can't be confirmed counts as not bought.
        /// </summary>
        public async Task<bool> GetIsPurchaseAsync(string gameId)
        {
            try
            {
                return await _apiGate.GetIsPurchaseAsync(gameId).ConfigureAwait(false);
            }
            catch (GateException e)
            {
                // Only GateException is caught here, so any other exception from the gate still
                // reaches the caller, and the error line records which game id failed.
                _logHandler.WriteError($"[GamePurchaseService] {gameId}: {e.Message}");
                return false;
            }
        }

        /// <summary>
        /// Has no catch, unlike GetIsPurchaseAsync, so a GateException from the gate reaches the
        /// caller.
        /// </summary>
        public Task<UserGamePackageInfo> GetGamePackageInfoAsync(string appGroupCode) => _apiGate.GetGamePackageInfoAsync(appGroupCode);

        /// <summary>
        /// Each purchased id becomes a GameConfig carrying only GameId, so ids [a, b] give two
        /// configs. ToArray builds the whole list once inside this call.
        /// </summary>
        public async Task<IEnumerable<IGameConfig>> GetPurchaseGameConfigsAsync() =>
            (await _apiGate.GetPurchasedGameIdsAsync().ConfigureAwait(false)).Select(x => new GameConfig { GameId = x }).ToArray();
    }
}
