/*
 * Immutable pair of a load's success flag and the group ids it concerns. Both are set once in the
 * constructor and read through properties.
 */
using Formula.Data.Game;


namespace ZalvoMex.Services
{
    internal sealed class RequiredGameInfosLoadResult
    {
        private readonly bool _isSuccess;

        private readonly GroupId[] _groupIds;

        public RequiredGameInfosLoadResult(bool isSuccess, GroupId[] groupIds)
        {
            _isSuccess = isSuccess;
            _groupIds = groupIds;
        }

        public bool IsSuccess => _isSuccess;

        public GroupId[] GroupIds => _groupIds;
    }
}
