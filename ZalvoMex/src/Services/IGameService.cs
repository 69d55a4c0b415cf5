using System.Collections.Generic;
using System.Threading.Tasks;
using Formula.Data.Game;
using Formula.Data.GameServices;
using ZalvoMex.Managers.Purple.Cdp.Response;
using ZalvoMex.Models;

namespace ZalvoMex.Services
{
    /// <summary>
    /// The signed-in user's games on the platform: bought, in testing, their order and the top banner.
    /// </summary>
    public interface IGameService
    {
        /// <summary>
        /// Groups of the bought games, in the user's order; null until fetched.
        /// </summary>
        IEnumerable<GameGroupInfo> GameInfoPurchaseGroups { get; }

        /// <summary>
        /// The signed-in user's country, in which the catalogue is asked for.
        /// </summary>
        string Country { get; }

        /// <summary>
        /// Groups of the games the user applied to test; null until fetched.
        /// </summary>
        IEnumerable<GameGroupInfo> GameInfoTestingGroups { get; }

        Task GetPurchaseGameInfosAsync();

        Task GetTestingGamesInfoAsync();

        /// <summary>
        /// The order last fetched or set.
        /// </summary>
        IEnumerable<PurchaseGameOrder> GetPurchaseGameOrders();

        /// <summary>
        /// Keeps the new order and sends it to the platform.
        /// </summary>
        void UpdateGameCustomizeOrders(IEnumerable<GroupId> gameOrders);

        Task<TopBannerItem> GetTopBannerItemAsync();

        Task<PlayStatusInfo> GetPlayStatusAsync(GameInfo gameInfo);

        Task<string> GetUpdateSignedUrlAsync(GameInfo gameInfo);
    }
}
