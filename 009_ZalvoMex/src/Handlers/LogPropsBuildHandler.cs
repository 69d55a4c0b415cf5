using Formula.Core.Extensions;
using Formula.Domain.Core;
using Formula.Infrastructure.LogD;
using Formula.Managers;
using Formula.Services.Log;
using Formula.Services.Log.Handlers;
using ZalvoMex.Extensions;
using ZalvoMex.Infrastructure;
using ZalvoMex.Managers;
using ZalvoMex.Models;
using ZalvoMex.Services.Platform;
using ZalvoMex.Services.Session;

namespace ZalvoMex.Handlers
{
    /// <summary>
    /// LogD Props 값 생성자
    /// </summary>
    public class LogPropsBuildHandler : ILogPropsBuildHandler
    {
        #region Fields

        /// <summary>
        /// The only dependency; readonly, so it is set at construction and never replaced.
        /// </summary>
        private readonly IGameInfoManager _gameInfoManager;

        #endregion Fields
    }
}
