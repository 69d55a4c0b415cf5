using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Formula.Data.Game;
using Formula.Data.GameServices;
using Formula.Services.Log.Handlers;
using Formula.Services.Platform.Services;
using ZalvoMex.Managers;
using ZalvoMex.Managers.Purple.Cdp.Response;
using ZalvoMex.Models;

namespace ZalvoMex.Services
{
    /// <summary>
    /// The signed-in user's games over the API gate, as groups of the game catalogue.
    /// </summary>
    public class GameService : IGameService
    {
        private readonly ApiGate _apiGate;
        private readonly IGameInfoManager _gameInfoManager;
        private readonly IPurpleConsoleContentService _purpleConsoleContentService;
        private readonly ILogHandler _logHandler;
        private PurchaseGameOrder[] _purchaseGameOrders;
        /// <summary>
        /// The last sending of the order; a fetch waits for it, so it reads the order sent.
        /// </summary>
        private Task _orderUpdateTask = Task.CompletedTask;

        public GameService(ApiGate apiGate, IGameInfoManager gameInfoManager, IPurpleConsoleContentService purpleConsoleContentService, ILogHandler logHandler)
        {
            _apiGate = apiGate;
            _gameInfoManager = gameInfoManager;
            _purpleConsoleContentService = purpleConsoleContentService;
            _logHandler = logHandler;
        }

        public IEnumerable<GameGroupInfo> GameInfoPurchaseGroups { get; private set; }

        public IEnumerable<GameGroupInfo> GameInfoTestingGroups { get; private set; }

        public string Country => _apiGate.LoginResult?.Country;

        public async Task GetPurchaseGameInfosAsync()
        {
            await _orderUpdateTask.ConfigureAwait(false);
            var orders = (await _apiGate.GetGameOrdersAsync().ConfigureAwait(false)).ToList();
            _purchaseGameOrders = orders.Select(x => new PurchaseGameOrder { CodeFamily = x }).ToArray();
            GameInfoPurchaseGroups = ToGameGroupInfos(await _apiGate.GetPurchasedGameIdsAsync().ConfigureAwait(false))
                .Select((x, index) => (Group: x, Place: orders.IndexOf(x.GroupId.Value) is var place && place >= 0 ? place : orders.Count + index))
                .OrderBy(x => x.Place).Select(x => x.Group).ToArray();
        }

        public async Task GetTestingGamesInfoAsync() => GameInfoTestingGroups = ToGameGroupInfos(await _apiGate.GetTestingGameIdsAsync().ConfigureAwait(false));

        public IEnumerable<PurchaseGameOrder> GetPurchaseGameOrders() => _purchaseGameOrders;

        public void UpdateGameCustomizeOrders(IEnumerable<GroupId> gameOrders)
        {
            var codes = gameOrders.Select(x => x.Value).ToArray();
            _purchaseGameOrders = codes.Select(x => new PurchaseGameOrder { CodeFamily = x }).ToArray();
            _orderUpdateTask = SendGameOrdersAsync(codes);
        }

        public Task<TopBannerItem> GetTopBannerItemAsync() => _purpleConsoleContentService.GetTopBannerAsync();

        public async Task<PlayStatusInfo> GetPlayStatusAsync(GameInfo gameInfo)
        {
            var playStatus = await _apiGate.GetGamePlayStatusAsync(gameInfo.AppGroupCode).ConfigureAwait(false);
            return new PlayStatusInfo { AppGroupCode = playStatus.AppGroupCode, IsPlaying = playStatus.IsPlaying };
        }

        public Task<string> GetUpdateSignedUrlAsync(GameInfo gameInfo) => _apiGate.GetUpdateSignedUrlAsync(gameInfo.GameId);

        private async Task SendGameOrdersAsync(string[] codes)
        {
            try
            {
                await _apiGate.UpdateGameOrdersAsync(codes).ConfigureAwait(false);
            }
            catch (Exception e)
            {
                _logHandler.WriteError($"[GameService] the game order was not sent: {e.Message}");
            }
        }

        /// <summary>
        /// The catalogue's groups of the games, each once; games the catalogue lacks are left out.
        /// </summary>
        private GameGroupInfo[] ToGameGroupInfos(IEnumerable<string> gameIds) =>
            gameIds.Select(x => _gameInfoManager.GetGameInfoByGameId(x)?.GroupId)
                   .Where(x => x != null).Distinct()
                   .Select(x => _gameInfoManager.GetGameGroupInfo(x)).ToArray();
    }
}
