using Formula.Infrastructure.LogD;
using Formula.Services.Log;
using Formula.Services.Log.Handlers;
using ZalvoMex.Constants;
using ZalvoMex.Handlers;
using ZalvoMex.Models.GameUsers;
using ZalvoMex.Services.Game;
using Formula.Data.Game;
using ZalvoMex.Services.Log;
using Formula.Infrastructure.LogD.Enums;
using Formula.Services.Log.Models;
using ZalvoMex.Managers;
using Formula.Services.Log.Models.Logis;
using Formula.Services.Log.Models.Logis.Params;
using Formula.Services.Log.Enums;
using ILogDHandler = ZalvoMex.Handlers.ILogDHandler;

namespace ZalvoMex.Services.Logging
{
    /// <summary>
    /// Writes game activity to the local log, to the LogD handler and to AppsFlyer.
    /// </summary>
    public class GameLogger: IGameLogger
    {
        private readonly IAppsFlyerHandlerManager _appsFlyerHandlerManager;
        private readonly IGameUserContext _gameUserContext;
        private readonly ILogDHandler _logDHandler;
        private readonly ILogHandler _logHandler;
        
        /// <summary>
        /// Set with SetLoggerName; it names the source of each entry.
        /// </summary>
        private string _loggerName;
    }
}
