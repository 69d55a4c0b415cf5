/*
 * Runs three repeating timers, for the game status refresh, the self-update and the maintenance
 * checks, and raises a matching event at each elapse. Intervals come in as TimeSpans and are kept
 * in milliseconds. StartTimer creates the timers on its first call and starts them, StopTimer
 * pauses them, and Dispose frees them. The events are raised on the timer's thread-pool thread, so
 * handlers run off the UI thread.
 */
using System;
using System.Timers;
using Formula.Services.Log.Handlers;
using ZalvoMex.Models;
using ZalvoMex.Properties;
using ZalvoMex.Services.Game;
using ZalvoMex.Services.SelfUpdate;
using ZalvoMex.Services.SignIn;
using ZalvoMex.Services.UpdateCenter;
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

        public SchedulingService(ILogHandler logHandler, TimeSpan gameStatusRefreshInterval, TimeSpan selfUpdateInterval, TimeSpan maintenanceInterval)
        {
            _logHandler = logHandler;
            // TotalMilliseconds keeps fractions; the Timer constructor rejects an interval of zero
            // or less, and that check happens only when StartTimer creates the timer.
            _gameStatusRefreshInterval = gameStatusRefreshInterval.TotalMilliseconds;
            _selfUpdateInterval = selfUpdateInterval.TotalMilliseconds;
            _maintenanceInterval = maintenanceInterval.TotalMilliseconds;
        }

        public event EventHandler OccurredGameStatusRefreshTimer
        {
            add => _gameStatusRefreshRequested += value;
            remove => _gameStatusRefreshRequested -= value;
        }

        public event EventHandler OccurredSelfUpdateTimer
        {
            add => _selfUpdateRequested += value;
            remove => _selfUpdateRequested -= value;
        }

        public event EventHandler OccurredMaintenanceTimer
        {
            add => _maintenanceCheckRequested += value;
            remove => _maintenanceCheckRequested -= value;
        }

        public void StartTimer()
        {
            // ??= makes later starts reuse the same timers, so no second Elapsed handler gets
            // attached.
            _gameStatusRefreshTimer ??= CreateTimer(_gameStatusRefreshInterval, () => _gameStatusRefreshRequested);
            _selfUpdateTimer ??= CreateTimer(_selfUpdateInterval, () => _selfUpdateRequested);
            _maintenanceTimer ??= CreateTimer(_maintenanceInterval, () => _maintenanceCheckRequested);
            _gameStatusRefreshTimer.Start();
            _selfUpdateTimer.Start();
            _maintenanceTimer.Start();
            _logHandler.Debug("Scheduling timers started.");
        }

        /// <summary>
        /// Stopped timers keep their handlers, and StartTimer can run them again.
        /// </summary>
        public void StopTimer()
        {
            _gameStatusRefreshTimer?.Stop();
            _selfUpdateTimer?.Stop();
            _maintenanceTimer?.Stop();
            _logHandler.Debug("Scheduling timers stopped.");
        }

        public void Dispose()
        {
            if (_disposed)
            {
                return;
            }

            _disposed = true;
            // Timers that were never created are skipped by the null checks.
            _gameStatusRefreshTimer?.Dispose();
            _selfUpdateTimer?.Dispose();
            _maintenanceTimer?.Dispose();
        }

        /// <summary>
        /// A repeating timer that raises the request event current at each elapse; a stopped
        /// timer raises nothing more.
        /// </summary>
        private Timer CreateTimer(double interval, Func<EventHandler> requested)
        {
            var timer = new Timer(interval);
            // The handler reads the delegate through the function at each elapse, so subscribers
            // added after the timer was made are raised too.
            timer.Elapsed += (sender, e) =>
            {
                if (((Timer)sender).Enabled)
                {
                    requested()?.Invoke(this, EventArgs.Empty);
                }
            };
            return timer;
        }
    }
}
