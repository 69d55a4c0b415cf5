using Formula.Data.Game;

namespace ZalvoMex.Models.GameCard {
    /// <summary>
    /// Card that shows one game group.
    /// </summary>
    public class GameCardItem : CardItem {
        private GameGroupInfo _gameGroupInfo;
    }
}
