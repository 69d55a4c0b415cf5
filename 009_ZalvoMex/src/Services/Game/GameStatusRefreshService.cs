using Formula.Services.Log.Handlers;
using ZalvoMex.Managers;
using System;

namespace ZalvoMex.Services.Game
{
    /// <summary>
    /// Refreshes game status on a schedule until disposed.
    /// </summary>
    public class GameStatusRefreshService : IGameStatusRefreshService, IDisposable
    {
        private readonly IGamePlayManager _gamePlayManager;
        private readonly ILogHandler _logHandler;
        private readonly ISchedulingService _schedulingService;
        private readonly IGameInfoManager _gameInfoManager;
        private bool _disposed;
    }
}
