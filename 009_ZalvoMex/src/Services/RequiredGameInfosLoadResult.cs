using Formula.Data.Game;


namespace ZalvoMex.Services
{
    internal sealed class RequiredGameInfosLoadResult
    {
        /// <summary>
        /// Success flag and the group ids that were loaded.
        /// </summary>
        private readonly bool _isSuccess;

        private readonly GroupId[] _groupIds;
    }
}
