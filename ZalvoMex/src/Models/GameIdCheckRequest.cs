/*
 * An immutable game request that carries a group id and game info. Both are set once in the
 * constructor and read through get-only properties.
 */
using Formula.Data.Game;

namespace ZalvoMex.Models
{
    /// <summary>
    /// 게임 ID 체크 요청 클래스
    /// </summary>
    public class GameIdCheckRequest : IGameRequest
    {
        #region Fields

        private readonly GroupId _groupId;

        private readonly GameInfo _gameInfo;
        
        #endregion Fields

        public GameIdCheckRequest(GroupId groupId, GameInfo gameInfo)
        {
            _groupId = groupId;
            _gameInfo = gameInfo;
        }

        public GroupId GroupId => _groupId;

        public GameInfo GameInfo => _gameInfo;
    }
}
