/*
 * An immutable game request that carries only a group id, set in the constructor and read through
 * GroupId.
 */
using Formula.Data.Game;

namespace ZalvoMex.Models
{
    /// <summary>
    /// GroupId 체크 요청
    /// </summary>
    public class GroupIdCheckRequest : IGameRequest
    {
        #region Fields

        private readonly GroupId _groupId;
        
        #endregion Fields

        public GroupIdCheckRequest(GroupId groupId)
        {
            _groupId = groupId;
        }

        public GroupId GroupId => _groupId;
    }
}
