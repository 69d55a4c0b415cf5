using Formula.Services.Log.Handlers;
using ZalvoMex.Managers;
using ZalvoMex.Models;
using ZalvoMex.PolicyValidator;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace ZalvoMex.Services.Game
{
    /// <summary>
    /// Queues game requests and runs them in order within each group.
    /// </summary>
    public sealed class GameRequestService : IGameRequestService
    {
        private readonly object _lock;
        private readonly Queue<IGameRequest> _requestQueue;
        /// <summary>
        /// Last task per group; a new request is chained after it so requests of one group never
        /// run at once.
        /// </summary>
        private readonly Dictionary<string, Task> _groupChains;
        private readonly GameAutoService _gameAutoService;
        private readonly IGamePlayManager _gamePlayManager;
        private readonly IGameContext _gameContext;
        private readonly IIdentificationService _identificationService;
        private readonly ILogHandler _logHandler;
        private readonly IGameInfoManager _gameInfoManager;
        private readonly IGameDataService _gameDataService;
        private readonly ISubUserController _subUserController;
        /// <summary>
        /// Bumped on Stop; work started under an older session can compare and drop its result.
        /// </summary>
        private volatile int _session;
        /// <summary>
        /// Guarded by _lock together with the queue.
        /// </summary>
        private bool _isStarted;
    }
}
