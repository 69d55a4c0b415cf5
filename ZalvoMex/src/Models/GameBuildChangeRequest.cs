/*
 * A read-only IGameRequest pairing a group id with a game's info for a build change. Both are set
 * once by the constructor.
 */
using Formula.Data.Game;

namespace ZalvoMex.Models {
    public class GameBuildChangeRequest : IGameRequest {
        private readonly GroupId _groupId;
        private readonly GameInfo _gameInfo;
        public GameBuildChangeRequest(GroupId groupId, GameInfo gameInfo) {
            _groupId = groupId;
            _gameInfo = gameInfo;
        }
        public GroupId GroupId => _groupId;
        public GameInfo GameInfo => _gameInfo;
    }
}
