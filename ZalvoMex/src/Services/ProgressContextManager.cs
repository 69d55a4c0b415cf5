/*
 * Keeps one update-status context per build. Each context is created on demand from the game
 * catalogue and primed by the game contents controller, and callers can set or reset each build's
 * service status and progress. All three dependencies are resolved lazily, on first use. Get runs
 * under a lock, so the creation and priming of a new build's context happen one caller at a time.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Formula.Data.GameServices;
using ZalvoMex.Models;
using Formula.Services.Log.Handlers;
using ZalvoMex.Managers;
using ZalvoMex.Services.Game;
using Formula.Data.Game;

namespace ZalvoMex.Services
{
    /// <summary>
    /// 게임 진행정보에 대하여 관리를 담당하는 매니저
    /// </summary>
    public class ProgressContextManager : ExtendedManager<BuildId, IUpdateStatusContext>, IProgressContextManager
    {
        private readonly Lazy<IGameContentsController> _lazyGameContentsController;

        private readonly Lazy<IGameInfoManager> _lazyGameInfoManager;

        private readonly Lazy<ILogHandler> _lazyLogHandler;

        private readonly object _lock;

        public ProgressContextManager(Lazy<IGameContentsController> lazyGameContentsController, Lazy<IGameInfoManager> lazyGameInfoManager, Lazy<ILogHandler> lazyLogHandler)
        {
            _lazyGameContentsController = lazyGameContentsController;
            _lazyGameInfoManager = lazyGameInfoManager;
            _lazyLogHandler = lazyLogHandler;
            _lock = new object();
        }

        /// <summary>
        /// A build's context is made on first ask, for the build the catalogue knows, with a
        /// progress context of its own; the game contents controller gives it its first states.
        /// </summary>
        public override IUpdateStatusContext Get(BuildId buildId)
        {
            // A null build id yields null rather than a context, before the lock is taken.
            if (buildId == null)
            {
                return null;
            }

            lock (_lock)
            {
                return GetOrAdd(buildId, () =>
                {
                    var context = new UpdateStatusContext(_lazyGameInfoManager.Value.GetGameInfo(buildId)) { ProgressContext = new ProgressContext() };
                    // Priming runs inside the factory, before GetOrAdd hands back the new context.
                    _lazyGameContentsController.Value.InitializeProgressContext(context);
                    return context;
                });
            }
        }

        public void SetGameServiceStatusInfo(BuildId buildId, GameServiceStatusInfo statusInfo)
        {
            var context = Get(buildId);
            // Only the two status fields change; the build's progress context is kept as it is.
            context.GameServiceStatus = statusInfo.CurrentGameServiceStatus;
            context.PlayStatus = statusInfo.PlayStatus;
            _lazyLogHandler.Value.Debug($"[ProgressContextManager] {buildId}: {statusInfo.CurrentGameServiceStatus}");
        }

        /// <summary>
        /// The build's status and progress start over.
        /// </summary>
        public void ResetGameServiceStatusInfo(BuildId buildId)
        {
            var context = Get(buildId);
            context.GameServiceStatus = GameServiceStatus.None;
            // A fresh ProgressContext replaces the old one, while PlayStatus is left as it was.
            context.ProgressContext = new ProgressContext();
        }

        /// <summary>
        /// Scans every context held so far and returns all whose game id matches; the result may be
        /// empty.
        /// </summary>
        public IEnumerable<IUpdateStatusContext> GetAllByGameId(string gameId) => GetAll().Where(context => context.GameId == gameId);
    }
}
