using Formula.Data.Game;

namespace ZalvoMex.Models.GameCard {
    /// <summary>
    /// Card that shows one game group.
    /// </summary>
    public class GameCardItem : CardItem {
        private GameGroupInfo _gameGroupInfo;

        /// <summary>
        /// A group with no game in service shows as ended.
        /// </summary>
        public GameCardItem(GameGroupInfo gameGroupInfo)
        {
            _gameGroupInfo = gameGroupInfo;
            Title = gameGroupInfo.GameDataInfo?.Name;
            CardItemType = gameGroupInfo.OpenInstanceInfo == null ? CardItemType.EndOfService : CardItemType.Game;
        }

        public GameGroupInfo GameGroupInfo => _gameGroupInfo;
    }
}
