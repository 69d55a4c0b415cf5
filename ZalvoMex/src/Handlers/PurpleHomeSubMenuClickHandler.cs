/*
 * A menu click handler that holds a game info manager and a log handler. Both are passed to the
 * constructor and stay fixed for the life of the instance.
 */
using ZalvoMex.Managers;

namespace ZalvoMex.Handlers
{
    /// <summary>
    /// 퍼플 홈 서브 메뉴 클릭 핸들러
    /// </summary>
    public class PurpleHomeSubMenuClickHandler : IMenuClickHandler
    {
        #region Constants

        /// <summary>
        /// MenuStorage와 매칭되지 않는 authCode
        /// </summary>
        private const string UnknownAppGroupCode = "unknown";

        #endregion Constants

        #region Fields

        private readonly IGameInfoManager _gameInfoManager;

        private readonly ILogDHandler _logDHandler;

        #endregion Fields

        /// <summary>
        /// Both arguments are stored unchecked, so a null argument stays null in its field.
        /// </summary>
        public PurpleHomeSubMenuClickHandler(IGameInfoManager gameInfoManager, ILogDHandler logDHandler)
        {
            _gameInfoManager = gameInfoManager;
            _logDHandler = logDHandler;
        }
    }
}
