using System;
using System.Timers;
using Formula.Services.Log.Handlers;
using ZalvoMex.Models;
using ZalvoMex.Properties;
using ZalvoMex.Services.Game;
using ZalvoMex.Services.NicoTalk;
using ZalvoMex.Services.SelfUpdate;
using ZalvoMex.Services.SignIn;
using ZalvoMex.Services.UpdateCenter;
using static Formula.Core.Extensions.TaskExtensions;
using static Formula.Core.Extensions.ProcessExtensions;
using ZalvoMex.Exceptions;
using ZalvoMex.Managers;

namespace ZalvoMex.Services
{
    /// <summary>
    /// SchedulingService를 나타냅니다.
    /// </summary>
    public class SchedulingService : ISchedulingService, IDisposable
    {
        /// <summary>
        /// Timer intervals; System.Timers.Timer takes milliseconds.
        /// </summary>
        private readonly double _gameStatusRefreshInterval;

        private readonly ILogHandler _logHandler;

        private readonly double _selfUpdateInterval;

        private readonly double _maintenanceInterval;

        private bool _disposed;

        /// <summary>
        /// One timer each for game status refresh, self-update and maintenance checks; each raises
        /// its own request event.
        /// </summary>
        private Timer _gameStatusRefreshTimer;

        private Timer _selfUpdateTimer;

        private Timer _maintenanceTimer;

        private EventHandler _gameStatusRefreshRequested;

        private EventHandler _selfUpdateRequested;

        private EventHandler _maintenanceCheckRequested;
    }
}
