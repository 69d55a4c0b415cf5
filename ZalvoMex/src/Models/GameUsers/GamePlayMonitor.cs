/*
 * Tracks which game users are playing and tells listeners when a game stops running. StartAsync
 * puts two subscriptions into one composite. The first is a DynamicData pipeline that mirrors the
 * users whose status is Playing into PlayingUsers. The second is a timer that, after a grace
 * period, asks the agent at each interval whether each playing user's game still runs. Either path
 * ends in StopMonitoring, which marks the wrapper as not playing and raises
 * GameUserMonitoringStopped. StopAsync tears both down so StartAsync can build them again.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Reactive.Disposables;
using System.Reactive.Linq;
using System.Reactive.Threading.Tasks;
using System.Threading.Tasks;
using DynamicData;
using DynamicData.Binding;
using Formula.Services.Log.Handlers;
using ZalvoMex.Events;
using ZalvoMex.Managers;
using ZalvoMex.Services.Agent;
using ZalvoMex.Services.Game;

namespace ZalvoMex.Models.GameUsers {
    public partial class GamePlayMonitor : IDisposable, IGamePlayMonitor {
        /// <summary>
        /// Default check interval in seconds, used until StartAsync passes another.
        /// </summary>
        public const double InternalSecond = 2.0;
        /// <summary>
        /// Default delay in seconds before the first agent check, used until StartAsync passes
        /// another.
        /// </summary>
        public const double GracePeriodSecond = 20.0;
        
        private readonly Lazy<IGameUserContext> _lazyGameUserContext;
        private readonly ILogHandler _logHandler;
        private readonly IPurpleZoneAgentService _purpleZoneAgentService;
        private readonly Lazy<IGameServiceStatusProvider> _lazyGameServiceStatusProvider;
        private readonly IGameInfoManager _gameInfoManager;
        private IList<string> _checkRunGameList;
        /// <summary>
        /// Owns the pipeline and timer subscriptions. StopAsync swaps in a fresh one.
        /// </summary>
        private CompositeDisposable _disposable;
        private bool _disposed;
        private double _gracePeriodSecond;
        private double _intervalSecond;
        /// <summary>
        /// True while the pipeline and timer run, so a second StartAsync does not build them twice.
        /// </summary>
        private bool _ready;
        private ReadOnlyObservableCollection<PlayingGameUser> _gameUsers;
        private EventHandler<GameUserEventArgs> _gameUserEventHandler;

        public GamePlayMonitor(Lazy<IGameUserContext> lazyGameUserContext, ILogHandler logHandler, IPurpleZoneAgentService purpleZoneAgentService, Lazy<IGameServiceStatusProvider> lazyGameServiceStatusProvider, IGameInfoManager gameInfoManager) {
            _lazyGameUserContext = lazyGameUserContext;
            _logHandler = logHandler;
            _purpleZoneAgentService = purpleZoneAgentService;
            _lazyGameServiceStatusProvider = lazyGameServiceStatusProvider;
            _gameInfoManager = gameInfoManager;
            _gracePeriodSecond = GracePeriodSecond;
            _intervalSecond = InternalSecond;
            _disposable = new CompositeDisposable();
        }

        /// <summary>
        /// Raised once for a user whose game the agent no longer sees running.
        /// </summary>
        public event EventHandler<GameUserEventArgs> GameUserMonitoringStopped {
            add => _gameUserEventHandler += value;
            remove => _gameUserEventHandler -= value;
        }

        /// <summary>
        /// Game users whose status is Playing; null until the first start.
        /// </summary>
        public ReadOnlyObservableCollection<PlayingGameUser> PlayingUsers => _gameUsers;

        /// <summary>
        /// False before the first start. A user the agent has stopped stays in the list with
        /// IsPlaying false, so it does not count here.
        /// </summary>
        public bool IsAnyPlayingGame => _gameUsers != null && _gameUsers.Any(user => user.IsPlaying);

        /// <summary>
        /// A playing user whose game the agent no longer sees is exiting until its status leaves
        /// Playing.
        /// </summary>
        public GamePlayingStatus GetPlayingStatus(string gameId) {
            var users = _gameUsers?.Where(user => user.GameUser.GameId == gameId).ToList() ?? new List<PlayingGameUser>();
            if (users.Any(user => user.IsPlaying)) {
                return GamePlayingStatus.Playing;
            }
            // Example: for game A, one listed user with IsPlaying false gives Exiting. Once that
            // user's status leaves Playing, the filter drops it and the result becomes None.
            return users.Count > 0 ? GamePlayingStatus.Exiting : GamePlayingStatus.None;
        }

        /// <summary>
        /// The seconds are stored on every call but used only when the timer is built. A call while
        /// already running does not change the timing.
        /// </summary>
        public Task StartAsync(double gracePeriodSecond, double intervalSecond) {
            _gracePeriodSecond = gracePeriodSecond;
            _intervalSecond = intervalSecond;
            if (!_ready) {
                // AutoRefresh re-runs the filter whenever a user's PlayingStatus changes, so users
                // enter or leave the bound list as their status does. Each one is wrapped in a new
                // PlayingGameUser.
                _disposable.Add(_lazyGameUserContext.Value.GetGameUsersChangeSetObservable()
                    .AutoRefresh(user => user.PlayingStatus)
                    .Filter(user => user.PlayingStatus == GamePlayingStatus.Playing)
                    .Transform(user => new PlayingGameUser(user))
                    .Bind(out _gameUsers)
                    // A game whose process exit is seen before the agent's answer leaves the list still playing: its monitoring stops there.
                    .OnItemRemoved(StopMonitoring, false)
                    .Subscribe());
                // With the defaults, the first check runs 20 seconds after start and then every 2
                // seconds. Concat runs the checks one after another, so a tick during a slow check
                // waits and checks never overlap.
                _disposable.Add(Observable.Timer(TimeSpan.FromSeconds(_gracePeriodSecond), TimeSpan.FromSeconds(_intervalSecond))
                    .Select(_ => Observable.FromAsync(CheckPlayingUsersAsync))
                    .Concat()
                    .Subscribe());
                _ready = true;
            }
            return Task.CompletedTask;
        }

        public Task StopAsync() {
            _disposable.Dispose();
            // A fresh composite is needed because a disposed CompositeDisposable disposes anything
            // added to it later.
            _disposable = new CompositeDisposable();
            // Lets the next StartAsync build everything again. _gameUsers is not reset, so
            // PlayingUsers still returns the last bound collection.
            _ready = false;
            return Task.CompletedTask;
        }

        public void Dispose() {
            if (_disposed) {
                return;
            }
            _disposed = true;
            // Unlike StopAsync, the composite is not replaced, so anything added afterwards is
            // disposed at once. A StartAsync after this leaves no running pipeline or timer.
            _disposable.Dispose();
        }

        /// <summary>
        /// Asks the agent whether each playing user's game still runs; a failed check is logged
        /// and the next interval tries again.
        /// </summary>
        private async Task CheckPlayingUsersAsync() {
            try {
                // _gameUsers is bound before the timer exists, so it is set here. The copy keeps
                // the loop stable while the binding changes during an await. Users are checked one
                // at a time, and an exception ends this round for the rest.
                foreach (var playingUser in _gameUsers.Where(user => user.IsPlaying).ToList()) {
                    var gameUser = playingUser.GameUser;
                    if (!await _purpleZoneAgentService.CheckRunGameAsync(gameUser.GameId, gameUser.UserId)) {
                        StopMonitoring(playingUser);
                    }
                }
            } catch (Exception ex) {
                _logHandler.WriteError($"Checking the running games failed: {ex}");
            }
        }

        /// <summary>
        /// A playing user's game no longer runs: its monitoring stops, once.
        /// </summary>
        private void StopMonitoring(PlayingGameUser playingUser) {
            // Both the agent check and the list removal call this, in either order. The flag makes
            // the second call return, so the event fires once per wrapper.
            if (!playingUser.IsPlaying) {
                return;
            }
            // Cleared before raising the event, so a removal that a handler sets off returns at
            // the guard.
            playingUser.IsPlaying = false;
            _logHandler.Debug($"Game {playingUser.GameUser.GameId} of user {playingUser.GameUser.UserId} is no longer running.");
            _gameUserEventHandler?.Invoke(this, new GameUserEventArgs(playingUser.GameUser));
        }
    }
}
