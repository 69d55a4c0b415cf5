/*
 * Works out every known game's service status again each time the scheduling service's refresh
 * timer fires, one game after another. The service subscribes to the timer in its constructor and
 * unsubscribes on Dispose.
 */
using Formula.Services.Log.Handlers;
using ZalvoMex.Managers;
using System;
using System.Threading;
using System.Threading.Tasks;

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

        public GameStatusRefreshService(IGamePlayManager gamePlayManager, ILogHandler logHandler, ISchedulingService schedulingService, IGameInfoManager gameInfoManager)
        {
            _gamePlayManager = gamePlayManager;
            _logHandler = logHandler;
            _schedulingService = schedulingService;
            _gameInfoManager = gameInfoManager;
            // Subscribed at construction, so refreshes begin without any further call; Dispose
            // removes the subscription.
            _schedulingService.OccurredGameStatusRefreshTimer += OnGameStatusRefreshTimer;
        }

        public async Task RefreshGameStatusAllAsync(CancellationToken? cancellationToken = null)
        {
            foreach (var gameInfo in _gameInfoManager.GetGameInfos())
            {
                // Cancellation is checked between games and throws OperationCanceledException; the
                // timer path passes no token.
                cancellationToken?.ThrowIfCancellationRequested();
                // Each game is awaited in turn, so a slow status update delays every game after
                // it.
                await _gamePlayManager.UpdateGameServiceStatusAsync(gameInfo);
            }
        }

        public void Dispose()
        {
            if (_disposed)
            {
                return;
            }

            _disposed = true;
            _schedulingService.OccurredGameStatusRefreshTimer -= OnGameStatusRefreshTimer;
        }

        /// <summary>
        /// async void, so an exception escaping it could not be awaited by the timer; every
        /// exception is caught here and logged.
        /// </summary>
        private async void OnGameStatusRefreshTimer(object sender, EventArgs e)
        {
            try
            {
                await RefreshGameStatusAllAsync();
            }
            catch (Exception exception)
            {
                _logHandler.WriteError($"[GameStatusRefreshService] {exception}");
            }
        }
    }
}
