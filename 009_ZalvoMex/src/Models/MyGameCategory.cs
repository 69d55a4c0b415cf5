using System.Collections.Generic;
using System.Collections.ObjectModel;
using DynamicData.Binding;
using Formula.Data.Game;
using ReactiveUI;

namespace ZalvoMex.Models {
    /// <summary>
    /// Tabs of the user's game list.
    /// </summary>
    public enum MyGameCategory {
        InstalledGames,
        PurchasedGames,
        GamesInTesting,
        PlayGames,
        TestingGames
    }

    /// <summary>
    /// Holds one category's games, recommendations and card items.
    /// </summary>
    public class MyGameCategoryItem : ReactiveObject {
        private GameDataStatus _categoryDataStatus;
        private IReadOnlyCollection<GameGroupInfo> _gameGroupInfos;
        private GameGroupInfo[] _recommendGameItems;
        private readonly MyGameCategory _gameCategory;
        /// <summary>
        /// Readonly reference; cards are added to and removed from this collection rather than
        /// replaced.
        /// </summary>
        private readonly ObservableCollection<GameCard.CardItem> _categoryItems;
    }
}
