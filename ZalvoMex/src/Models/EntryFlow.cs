/*
 * Pairs a navigation bar menu with a game's info. Both are fixed at construction, neither is
 * checked for null, and they are only read afterwards.
 */
using Formula.Data.Game;

namespace ZalvoMex.Models {
    public class EntryFlow {
        private readonly NavigationBarMenu _navigationBarMenu;
        private readonly GameInfo _gameInfo;

        public EntryFlow(NavigationBarMenu navigationBarMenu, GameInfo gameInfo) {
            _navigationBarMenu = navigationBarMenu;
            _gameInfo = gameInfo;
        }

        public NavigationBarMenu NavigationBarMenu => _navigationBarMenu;
        public GameInfo GameInfo => _gameInfo;
    }
}
