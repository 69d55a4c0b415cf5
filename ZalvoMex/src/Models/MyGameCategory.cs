/*
 * The categories of the user's game page, and a reactive item per category holding its load status
 * and its games. Setting the games rebuilds the cards that views bind to.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using DynamicData.Binding;
using Formula.Data.Game;
using ReactiveUI;

namespace ZalvoMex.Models {
    public enum MyGameCategory {
        InstalledGames,
        PurchasedGames,
        GamesInTesting,
        PlayGames,
        TestingGames
    }

    public class MyGameCategoryItem : ReactiveObject {
        private GameDataStatus _categoryDataStatus;
        private IReadOnlyCollection<GameGroupInfo> _gameGroupInfos;
        private GameGroupInfo[] _recommendGameItems;
        private readonly MyGameCategory _gameCategory;
        /// <summary>
        /// One collection for the item's whole life, so a view bound to CategoryItems keeps the
        /// same list while its contents change.
        /// </summary>
        private readonly ObservableCollection<GameCard.CardItem> _categoryItems = new ObservableCollection<GameCard.CardItem>();

        public MyGameCategoryItem(MyGameCategory gameCategory)
        {
            _gameCategory = gameCategory;
        }

        public MyGameCategory GameCategory => _gameCategory;

        public GameDataStatus CategoryDataStatus { get => _categoryDataStatus; set => this.RaiseAndSetIfChanged(ref _categoryDataStatus, value); }

        /// <summary>
        /// The category's games; each becomes a card, in their order.
        /// </summary>
        public IReadOnlyCollection<GameGroupInfo> GameGroupInfos
        {
            get => _gameGroupInfos;
            set
            {
                // The cards below are rebuilt even when the same collection is set again, because
                // this call only skips the change notice.
                this.RaiseAndSetIfChanged(ref _gameGroupInfos, value);
                _categoryItems.Clear();
                // Null clears the cards. Each game becomes a GameCardItem, which shows as ended
                // when the game has no open instance.
                foreach (var gameGroupInfo in value ?? new GameGroupInfo[0])
                    _categoryItems.Add(new GameCard.GameCardItem(gameGroupInfo));
            }
        }

        public ObservableCollection<GameCard.CardItem> CategoryItems => _categoryItems;
    }
}
