/*
 * A progress presenter that is also a game state presenter. It holds a log handler, a handler
 * manager, and two sets of progress points, one for sending and one for logging.
 */
using ZalvoMex.Constants;
using ZalvoMex.Handlers;
using ZalvoMex.Models;
using ZalvoMex.Services.GameJobs;
using Formula.Data.Game;
using Formula.Services.Log;
using Formula.Services.Log.Handlers;
using System.Collections.Generic;
using Formula.Data.GameServices.Constants;

namespace ZalvoMex.Services.Presenters
{
    public class AppsFlyerPresenter : ProgressPresenterBase, IGameStatePresenter
    {
        private readonly IAppsFlyerHandlerManager _appsFlyerHandlerManager;
        private readonly ILogHandler _logHandler;
        private readonly HashSet<int> _sentProcessPoints;
        private readonly HashSet<int> _writeLogProcessPoints;
    }
}
