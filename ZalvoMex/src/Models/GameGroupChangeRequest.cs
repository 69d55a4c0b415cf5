/*
 * A read-only IGameRequest naming the group to switch to and whether the dashboard should close.
 */
using Formula.Data.Game;

namespace ZalvoMex.Models {
    public class GameGroupChangeRequest : IGameRequest {
        private readonly GroupId _groupId;
        private readonly bool _shouldCloseDashboard;
        public GameGroupChangeRequest(GroupId groupId, bool shouldCloseDashboard) {
            _groupId = groupId;
            _shouldCloseDashboard = shouldCloseDashboard;
        }
        public GroupId GroupId => _groupId;
    }
}
