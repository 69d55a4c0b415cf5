/*
 * Implements ILogPropsBuildHandler. It takes a game info manager at construction and keeps it in a
 * readonly field for the life of the instance.
 */
using Formula.Core.Extensions;
using Formula.Infrastructure.LogD;
using Formula.Services.Log;
using Formula.Services.Log.Handlers;
using ZalvoMex.Extensions;
using ZalvoMex.Infrastructure;
using ZalvoMex.Managers;
using ZalvoMex.Models;

namespace ZalvoMex.Handlers
{
    /// <summary>
    /// LogD Props 값 생성자
    /// </summary>
    public class LogPropsBuildHandler : ILogPropsBuildHandler
    {
        #region Fields

        private readonly IGameInfoManager _gameInfoManager;

        #endregion Fields

        /// <summary>
        /// The manager is stored as given, with no null check at this point.
        /// </summary>
        public LogPropsBuildHandler(IGameInfoManager gameInfoManager)
        {
            _gameInfoManager = gameInfoManager;
        }
    }
}
