/*
 * Backs the all-games page. The base class builds the card list from the catalogue's live game
 * groups, and opening the page also loads a top banner and the recommended games from
 * IMyGameService. Both are exposed as change-raising properties for binding. The cards are rebuilt
 * synchronously before the first await, so they show even when the fetches fail.
 */
using System;
using System.Collections.Generic;
using System.Windows.Input;

using Formula.Data.Game;
using Formula.Services.Platform;
using ReactiveUI;
using ZalvoMex.Models;
using ZalvoMex.Models.GameCard;
using ZalvoMex.Services;
using ZalvoMex.ViewModels.Bases;

namespace ZalvoMex.ViewModels
{
    public partial class AllGameViewModel : GameCardViewModelBase
    {
        //: 창 최대화 기준 너비
        private const int MediumWindowWidth = 1462;

        //: 무작위 배너 게임 카드 맥스 카운트
        private const int MaximumRandomGameCount = 3;

        //: 타이틀명의 기본 값2
        private const string DefaultTitleLabel = "AllGamesLabel";

        /// <summary>
        /// Handed in lazily and kept; OnOpened itself fetches through the base class's
        /// MyGameService.
        /// </summary>
        private readonly Lazy<INcContentService> _ncContentService;
        private readonly Lazy<Services.WebService.IWebContentsController> _webContentsController;
        private readonly Lazy<IGameDataService> _lazyGameDataService;

        private readonly Random _random;
        private bool _isEventAreaVisible;
        private TopBannerItem _bannerItem;
        private GameCardItem _previousSelectedGameCardItem;
        private CardItem _selectedCardItem;
        private GameGroupInfo[] _recommendGameItems;
        private string _titleLabel;
        private CachedImageItem _previousBackgroundImageItem;
        private CachedImageItem _nextBackgroundImageItem;
        private readonly ICommand _firstCommand;
        private readonly ICommand _secondCommand;

        public AllGameViewModel(Lazy<INcContentService> ncContentService, Lazy<Services.WebService.IWebContentsController> webContentsController,
                                Lazy<IGameDataService> gameDataService)
        {
            _ncContentService = ncContentService;
            _webContentsController = webContentsController;
            _lazyGameDataService = gameDataService;
            _random = new Random();
        }

        /// <summary>
        /// Only this class replaces the banner, and each change notifies bindings.
        /// </summary>
        public TopBannerItem BannerItem { get => _bannerItem; private set => this.RaiseAndSetIfChanged(ref _bannerItem, value); }

        public GameGroupInfo[] RecommendGameItems { get => _recommendGameItems; private set => this.RaiseAndSetIfChanged(ref _recommendGameItems, value); }

        /// <summary>
        /// The catalogue's live games, in its order.
        /// </summary>
        protected override IEnumerable<GameGroupInfo> OrderedGames => GameInfoManager.GetLiveGameGroupInfos();

        /// <summary>
        /// Shows the cards, then fetches the banner and the recommended games.
        /// </summary>
        public override async void OnOpened()
        {
            UpdateCardItems();
            try
            {
                // If the banner fetch throws, the recommendations are not fetched either, and both
                // keep their earlier values.
                BannerItem = await MyGameService.GetTopBannerItemAsync();
                // Called with an empty GroupId array.
                RecommendGameItems = await MyGameService.GetRecommendGameGroupInfosAsync(new GroupId[0]);
            }
            catch (Exception e)
            {
                // OnOpened is async void, so this catch keeps a fetch failure from being rethrown
                // on the caller's synchronization context.
                LogHandler.WriteError($"The banner or the recommended games could not be fetched: {e}");
            }
        }
    }
}
