/*
 * Holds three game lists, purchased, installed and testing, each with a load status, plus a
 * customized game order. The purchased and testing lists come from the app's game service,
 * optionally after a fresh API query. Installed games are grouped from the local game info
 * manager. Each refresh moves its category's status to Pending, then to Loaded or an error status,
 * and raises MyGameDataStatusChanged at each step. UpdateMyGamesAsync raises OnUpdated once after
 * all the asked categories. Recommendations and menu items read whatever the last refresh left in
 * these lists.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Formula.Core;
using Formula.Core.Extensions;
using Formula.Data.Game;
using Formula.Data.GameServices;
using Formula.Infrastructure;
using Formula.Services.Log.Handlers;
using Formula.Services.Platform.Data;
using Formula.Services.Platform.Data.Contents;
using ZalvoMex.Events;
using ZalvoMex.Helpers;
using ZalvoMex.Managers;
using ZalvoMex.Managers.Purple;
using ZalvoMex.Managers.Purple.Cdp.Response;
using ZalvoMex.Models;
using ZalvoMex.Services;
using ZalvoMex.Services.Dialog;
using ZalvoMex.Services.UpdateSystem;

namespace ZalvoMex.Services.Game
{
    public class MyGameService : IMyGameService
    {
        /// <summary>
        /// Upper bound handed to Random.Next, which excludes it, so the random fallback asks for
        /// one to four games; it is also the base count of the final random fetch.
        /// </summary>
        private const int MaximumRandomGameCount = 5;
        /// <summary>
        /// The number of recommendations GetRecommendGameGroupInfosAsync aims for; every filling
        /// step stops adding at this count.
        /// </summary>
        private const int RecommendGameCount = 2;

        private readonly IGameInfoManager _gameInfoManager;
        private readonly ILogHandler _logHandler;
        private readonly IAppServiceContainer _appServiceContainer;
        /// <summary>
        /// Created once and reused for the random fallback count.
        /// </summary>
        private readonly Random _random;
        /// <summary>
        /// Set by both order updates; it holds an array, or null when the game service returns no
        /// orders.
        /// </summary>
        private IEnumerable<GroupId> _customizedGameOrder;
        private PackageIdentifier[] _userGamePackages;

        public MyGameService(IGameInfoManager gameInfoManager, ILogHandler logHandler, IAppServiceContainer appServiceContainer)
        {
            _gameInfoManager = gameInfoManager;
            _logHandler = logHandler;
            _appServiceContainer = appServiceContainer;
            _random = new Random();
        }

        // Properties -----------------------------------------------------------------------------------------------
        public GameDataStatus PurchaseGamesStatus { get; private set; }

        // 설치된 게임
        public GameDataStatus InstalledGamesStatus { get; private set; }

        // 시승 신청 중 게임
        public GameDataStatus TestingGamesStatus { get; private set; }

        /// <summary>
        /// Installed games grouped by GroupId, keeping only groups whose GameDataInfo is set; null
        /// until the first installed refresh assigns it.
        /// </summary>
        public IReadOnlyCollection<GameGroupInfo> AllInstalledGames { get; private set; }

        /// <summary>
        /// The subset of AllInstalledGames whose groups have an OpenInstanceInfo; the
        /// recommendation fill draws from it.
        /// </summary>
        public IReadOnlyCollection<GameGroupInfo> InServiceInstalledGames { get; private set; }

        /// <summary>
        /// May be null, not just empty, when the game service has no purchase groups, because the
        /// null-conditional skips ToArrayOrEmpty; readers therefore use PurchaseGames?.
        /// </summary>
        public IReadOnlyCollection<GameGroupInfo> PurchaseGames { get; private set; }

        /// <summary>
        /// Like PurchaseGames, this can be null when the game service has no testing groups.
        /// </summary>
        public IReadOnlyCollection<GameGroupInfo> TestingGames { get; private set; }

        public IReadOnlyCollection<GameGroupInfo> GamesInDevelopment { get; private set; }
        // ----------------------------------------------------------------------------------------------------------

        // Functions ------------------------------------------------------------------------------------------------
        public event EventHandler<MyGameDataStatusChangedEventArgs> MyGameDataStatusChanged;

        /// <summary>
        /// Raised even when a category failed, since each refresh catches its own errors;
        /// InitializeMyGamesAsync doesn't raise it.
        /// </summary>
        public event EventHandler<EventArgs> OnUpdated;

        /// <summary>
        /// This overload always queries the API before it reads the game service's lists.
        /// </summary>
        public async Task UpdateMyGamesAsync(params MyGameCategory[] categories) => await UpdateMyGamesAsync(true, categories);
        
        public async Task UpdateMyGamesAsync(bool queryApi, params MyGameCategory[] categories)
        {
            // Categories run one after another in the given order; a repeated category is
            // refreshed again, and a category outside the three cases is skipped.
            foreach (var category in categories)
            {
                switch (category)
                {
                    case MyGameCategory.PlayGames:
                        await UpdatePurchaseGamesAsync(queryApi);
                        break;
                    case MyGameCategory.InstalledGames:
                        await UpdateInstalledGamesAsync();
                        break;
                    case MyGameCategory.TestingGames:
                        await UpdateTestingGamesAsync(queryApi);
                        break;
                }
            }

            // Also reached with no categories, so an empty call only raises the event.
            OnUpdated?.Invoke(this, EventArgs.Empty);
        }

        private async Task UpdateTestingGamesAsync(bool queryApi)
        {
            try
            {
                // Listeners see Pending while the query runs; with queryApi false, the game
                // service's current testing groups are read as they are.
                TestingGamesStatus = GameDataStatus.Pending;
                OnMyGameDataStatusChanged(new MyGameDataStatusChangedEventArgs(MyGameCategory.TestingGames, TestingGamesStatus));

                if (queryApi)
                {
                    await _appServiceContainer.GameService.GetTestingGamesInfoAsync();
                }

                TestingGames = _appServiceContainer.GameService.GameInfoTestingGroups?.ToArrayOrEmpty();

                TestingGamesStatus = GameDataStatus.Loaded;
                OnMyGameDataStatusChanged(new MyGameDataStatusChangedEventArgs(MyGameCategory.TestingGames, TestingGamesStatus));
            }
            catch (Exception e)
            {
                _logHandler.WriteError(e.ToString());
                // Network failures are told apart from other errors, so listeners get NetworkError
                // or Error; a failing query leaves TestingGames as it was.
                var errorStatus = e.CheckNetworkError() ? GameDataStatus.NetworkError : GameDataStatus.Error;
                UpdateErrorStatus(errorStatus, MyGameCategory.TestingGames);
                OnMyGameDataStatusChanged(new MyGameDataStatusChangedEventArgs(MyGameCategory.TestingGames, errorStatus));
            }
        }

        private async Task UpdateInstalledGamesAsync()
        {
            try
            {
                InstalledGamesStatus = GameDataStatus.Pending;
                OnMyGameDataStatusChanged(new MyGameDataStatusChangedEventArgs(MyGameCategory.InstalledGames, InstalledGamesStatus));

                // Only games whose config marks them installed go on to ToFilteredPurpleGameInfos
                // and then to grouping.
                var installedGameInfos = _gameInfoManager.GetGameInfos().Where(g => g.EmConfigInfo.IsInstalled)
                    .ToFilteredPurpleGameInfos();

                // One GameGroupInfo per GroupId, built from that group's infos; for example, three
                // installed infos under two group ids give two groups.
                AllInstalledGames = installedGameInfos.GroupBy(info => info.GroupId,
                        info => info,
                        (groupId, infos) => new GameGroupInfo(groupId, infos))
                    .ToArrayOrEmpty(false);

                // Groups lacking GameDataInfo are dropped, so both installed lists hold only
                // groups that have game data.
                AllInstalledGames = AllInstalledGames.Where(x => x.GameDataInfo != null).ToArrayOrEmpty(false);

                InServiceInstalledGames = AllInstalledGames.Where(x => x.OpenInstanceInfo != null).ToArrayOrEmpty();

                InstalledGamesStatus = GameDataStatus.Loaded;
                OnMyGameDataStatusChanged(new MyGameDataStatusChangedEventArgs(MyGameCategory.InstalledGames, InstalledGamesStatus));
            }
            catch (Exception e)
            {
                // If grouping throws, AllInstalledGames and InServiceInstalledGames keep the
                // values they had before.
                _logHandler.WriteError(e.ToString());
                var errorStatus = e.CheckNetworkError() ? GameDataStatus.NetworkError : GameDataStatus.Error;
                UpdateErrorStatus(errorStatus, MyGameCategory.InstalledGames);
                OnMyGameDataStatusChanged(new MyGameDataStatusChangedEventArgs(MyGameCategory.InstalledGames, errorStatus));
            }
        }

        private async Task UpdatePurchaseGamesAsync(bool queryApi)
        {
            try
            {
                PurchaseGamesStatus = GameDataStatus.Pending;
                OnMyGameDataStatusChanged(new MyGameDataStatusChangedEventArgs(MyGameCategory.PlayGames, PurchaseGamesStatus));
                
                if (queryApi)
                {
                    await _appServiceContainer.GameService.GetPurchaseGameInfosAsync();
                }

                // With queryApi false, this reads the game service's current purchase groups
                // without refreshing them.
                PurchaseGames = _appServiceContainer.GameService.GameInfoPurchaseGroups?.ToArrayOrEmpty();

                PurchaseGamesStatus = GameDataStatus.Loaded;
                OnMyGameDataStatusChanged(new MyGameDataStatusChangedEventArgs(MyGameCategory.PlayGames, PurchaseGamesStatus));
            }
            catch (Exception e)
            {
                _logHandler.WriteError(e.ToString());
                var errorStatus = e.CheckNetworkError() ? GameDataStatus.NetworkError : GameDataStatus.Error;
                UpdateErrorStatus(errorStatus, MyGameCategory.PlayGames);
                OnMyGameDataStatusChanged(new MyGameDataStatusChangedEventArgs(MyGameCategory.PlayGames, errorStatus));
            }
        }

        public async Task InitializeMyGamesAsync()
        {
            UpdateInitialStatus();
            // Statuses are reset to Idle first; then the four loads start together and are awaited
            // as a whole. The three list refreshes catch their own errors, so only the order
            // update can fault the combined task.
            await Task.WhenAll(UpdateInstalledGamesAsync(), UpdateCustomizedGameOrderAsync(), UpdatePurchaseGamesAsync(true), UpdateTestingGamesAsync(true));
        }

        public async Task UpdateCustomizedGameOrderAsync(bool isReset = false)
        {
            // Keeps only each order entry's CodeFamily, turned into a GroupId.
            _customizedGameOrder = _appServiceContainer.GameService.GetPurchaseGameOrders()?
                .Select(x => GroupId.FromValue(x.CodeFamily))
                .ToArrayOrEmpty();
        }

        public void UpdateCustomizedGameOrder(IEnumerable<GroupId> newGameOrder)
        {
            // Materialized once, so the game service and the stored order receive the same
            // sequence.
            var enumeratedOrders = newGameOrder?.ToArrayOrEmpty();

            _appServiceContainer.GameService.UpdateGameCustomizeOrders(enumeratedOrders);
            _customizedGameOrder = enumeratedOrders.ToArrayOrEmpty();
        }

        /// <summary>
        /// Announces Idle for all three categories before the loads publish Pending.
        /// </summary>
        private void UpdateInitialStatus()
        {
            InstalledGamesStatus = GameDataStatus.Idle;
            PurchaseGamesStatus = GameDataStatus.Idle;
            TestingGamesStatus = GameDataStatus.Idle;
            OnMyGameDataStatusChanged(new MyGameDataStatusChangedEventArgs(MyGameCategory.InstalledGames, InstalledGamesStatus));
            OnMyGameDataStatusChanged(new MyGameDataStatusChangedEventArgs(MyGameCategory.PlayGames, PurchaseGamesStatus));
            OnMyGameDataStatusChanged(new MyGameDataStatusChangedEventArgs(MyGameCategory.TestingGames, TestingGamesStatus));
        }

        /// <summary>
        /// Maps a category to its status property; any other category changes nothing.
        /// </summary>
        private void UpdateErrorStatus(GameDataStatus errorStatus, MyGameCategory category)
        {
            try
            {
                switch (category)
                {
                    case MyGameCategory.PlayGames:
                        PurchaseGamesStatus = errorStatus;
                        break;
                    case MyGameCategory.InstalledGames:
                        InstalledGamesStatus = errorStatus;
                        break;
                    case MyGameCategory.TestingGames:
                        TestingGamesStatus = errorStatus;
                        break;
                }
            }
            catch (Exception exception)
            {
                _logHandler.WriteError($"Purple OFF 에뮬레이션 실패 {exception.ToExceptionString()}");
            }
        }

        public async Task<GameGroupInfo[]> GetRecommendGameGroupInfosAsync(GroupId[] excludeGameGroupIds)
        {
            var clonedExcludeGroupIds = excludeGameGroupIds.ToArrayOrEmpty().DeepClone();
            var resultItems = new List<GameGroupInfo>();

            // The purchase stage runs only when purchase data exists; a null or empty
            // PurchaseGames goes straight to the later fills.
            if (PurchaseGames?.Any() == true)
            {
                // Candidates come from MyGameHelper over the installed in-service and purchase
                // lists; the excluded ids are removed, and the rest are shuffled and cut to two.
                var instanceInfos = MyGameHelper.GetPurchaseGamesInServices(InServiceInstalledGames, PurchaseGames)
                    .Except(clonedExcludeGroupIds).Shuffle().Take(RecommendGameCount).ToArrayOrEmpty();

                // When any candidate is left, GameCustomizedHelper may add a specific game.
                // Otherwise a random set of one to four games, without the excluded ids, takes
                // their place.
                if (instanceInfos.Length > 0)
                {
                    instanceInfos = await GameCustomizedHelper.AddSpecificGameToCandidate(instanceInfos);
                }
                else
                {
                    var randomCount = _random.Next(1, MaximumRandomGameCount);
                    instanceInfos = await GameCustomizedHelper.GetRandomGameGroupInfos(randomCount, clonedExcludeGroupIds);
                }

                // The return inside the lambda only skips an item, so every candidate is visited
                // but at most two are kept.
                instanceInfos.ForEach(gameGroupInfo =>
                {
                    if (resultItems.Count == RecommendGameCount)
                    {
                        return;
                    }

                    resultItems.Add(gameGroupInfo);
                });
            }

            // The method stops here once it has two results, or while purchase data is still
            // pending or loading, in which case fewer than two may come back.
            if (resultItems.Count == RecommendGameCount || PurchaseGamesStatus == GameDataStatus.Pending ||
                PurchaseGamesStatus == GameDataStatus.Loading)
            {
                return resultItems.ToArrayOrEmpty();
            }

            try
            {
                // Installed in-service groups not yet chosen, in random order, top the result up
                // to two; an InvalidOperationException here is logged and the method goes on.
                InServiceInstalledGames.Where(item => !resultItems.Contains(item)).Shuffle()
                    .ForEach(gameGroupInfo =>
                    {
                        if (resultItems.Count == RecommendGameCount)
                        {
                            return;
                        }

                        resultItems.Add(gameGroupInfo);
                    });
            }
            catch (InvalidOperationException e)
            {
                _appServiceContainer.LogHandler.WriteError(e.ToString());
            }

            if (resultItems.Count == RecommendGameCount)
            {
                return resultItems.ToArrayOrEmpty();
            }

            // 추천게임 중 구매했던 게임이 랜덤으로 들어있는 문제가 있어 RandomGameInfos의 최대 개수보다 제외할 게임의 개수 만큼 추가로 받아오도록 변경
            var excludeCount = resultItems.Count + clonedExcludeGroupIds.Length;
            // Worked example: one chosen game and three excluded ids give excludeCount 4, so nine
            // random groups are fetched, already-chosen ones are dropped, and one is taken to
            // reach two.
            var randomGameInfos =
                (await GameCustomizedHelper.GetRandomGameGroupInfos(MaximumRandomGameCount + excludeCount, clonedExcludeGroupIds))
                .Where(item => !resultItems.Contains(item)).Take(RecommendGameCount - resultItems.Count);

            // Can still leave fewer than two when the random fetch returns too few new groups.
            resultItems.AddRange(randomGameInfos);

            return resultItems.ToArrayOrEmpty();
        }

        /// <summary>
        /// Passed straight through to the game service.
        /// </summary>
        public async Task<TopBannerItem> GetTopBannerItemAsync() => await _appServiceContainer.GameService.GetTopBannerItemAsync();

        /// <summary>
        /// The navigation's game menus, of the purchased games only when isPurchased, without those that except matches.
        /// </summary>
        public IEnumerable<PurpleHomeMenuItem> GetAllMenuItem(bool isPurchased, Func<PurpleHomeMenuItem, bool> except) =>
            Formula.Core.IoC.IoC.Resolve<INavigationViewContext>().GetAllGameMenus()
                .Where(x => !isPurchased || PurchaseGames?.Any(g => Equals(g.GroupId, x.GroupId)) == true)
                .Where(x => !except(x))
                .ToArray();

        /// <summary>
        /// Every status change in this class is announced through this one helper.
        /// </summary>
        private void OnMyGameDataStatusChanged(MyGameDataStatusChangedEventArgs e) => MyGameDataStatusChanged?.Invoke(this, e);
        // ----------------------------------------------------------------------------------------------------------
    }
}
