/*
 * Exposes the purchased, installed, testing and in-development game lists, each category with a
 * load status. It also has the calls that refresh the lists, order them, and pick recommendations,
 * a top banner and menu items.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Formula.Data.Game;
using Formula.Services.Platform.Data.Contents;
using ZalvoMex.Events;
using ZalvoMex.Models;

namespace ZalvoMex.Services.Game
{
    public interface IMyGameService
    {
        /// <summary>
        /// Each status changes as its category refreshes and is announced through
        /// MyGameDataStatusChanged.
        /// </summary>
        GameDataStatus PurchaseGamesStatus { get; }
        GameDataStatus InstalledGamesStatus { get; }
        GameDataStatus TestingGamesStatus { get; }
        IReadOnlyCollection<GameGroupInfo> AllInstalledGames { get; }
        /// <summary>
        /// The installed groups that are in service.
        /// </summary>
        IReadOnlyCollection<GameGroupInfo> InServiceInstalledGames { get; }
        IReadOnlyCollection<GameGroupInfo> PurchaseGames { get; }
        IReadOnlyCollection<GameGroupInfo> TestingGames { get; }
        IReadOnlyCollection<GameGroupInfo> GamesInDevelopment { get; }

        event EventHandler<MyGameDataStatusChangedEventArgs> MyGameDataStatusChanged;

        /// <summary>
        /// Raised once the asked categories are refreshed.
        /// </summary>
        event EventHandler<EventArgs> OnUpdated;

        Task UpdateMyGamesAsync(params MyGameCategory[] categories);
        /// <summary>
        /// With queryApi false, data already held is used instead of querying first.
        /// </summary>
        Task UpdateMyGamesAsync(bool queryApi, params MyGameCategory[] categories);

        Task InitializeMyGamesAsync();
        Task UpdateCustomizedGameOrderAsync(bool isReset = false);
        void UpdateCustomizedGameOrder(IEnumerable<GroupId> newGameOrder);
        /// <summary>
        /// Group ids to leave out of the recommendations.
        /// </summary>
        Task<GameGroupInfo[]> GetRecommendGameGroupInfosAsync(GroupId[] excludeGameGroupIds);
        Task<TopBannerItem> GetTopBannerItemAsync();

        /// <summary>
        /// The game menus, of the purchased games only when isPurchased, without those that except matches.
        /// </summary>
        IEnumerable<PurpleHomeMenuItem> GetAllMenuItem(bool isPurchased, Func<PurpleHomeMenuItem, bool> except);
    }
}
