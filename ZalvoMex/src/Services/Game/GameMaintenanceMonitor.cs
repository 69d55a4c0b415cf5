/*
 * Holds a log handler, a maintenance handler and a set of disposables; disposing the monitor
 * disposes that set under its lock.
 */
using Formula.Services.Log.Handlers;
using ZalvoMex.Handlers;
using System;
using System.Reactive.Disposables;
using ZalvoMex.Events;

namespace ZalvoMex.Services.Game
{
    public sealed class GameMaintenanceMonitor : IDisposable
    {
        private const int DefaultMonitorInterval = 1;
        private const int DefaultPolicyUpdateInterval = 60;
        private readonly object _lock;
        private readonly ILogHandler _logHandler;
        private readonly IMaintenanceHandler _maintenanceHandler;
        private CompositeDisposable _compositeDisposable;
        private GameMaintenanceEventArgs _lastMaintenanceEventArgs;
        private EventHandler<GameMaintenanceEventArgs> _maintenanceChanged;

        public GameMaintenanceMonitor(ILogHandler logHandler, IMaintenanceHandler maintenanceHandler)
        {
            _lock = new object();
            _logHandler = logHandler;
            _maintenanceHandler = maintenanceHandler;
            _compositeDisposable = new CompositeDisposable();
        }

        public void Dispose()
        {
            lock (_lock)
            {
                // Disposing a CompositeDisposable again does nothing more, so a second Dispose is
                // harmless.
                _compositeDisposable.Dispose();
            }
        }
    }
}
