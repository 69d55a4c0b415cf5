using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Reactive.Disposables;
using System.Reactive.Linq;
using System.Reactive.Threading.Tasks;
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
        /// Polling interval in seconds.
        /// </summary>
        public const double InternalSecond = 2.0;
        /// <summary>
        /// Grace period in seconds, ten polling intervals of 2 seconds.
        /// </summary>
        public const double GracePeriodSecond = 20.0;
        
        /// <summary>
        /// Lazy, so the context is created only on first use.
        /// </summary>
        private readonly Lazy<IGameUserContext> _lazyGameUserContext;
        private readonly ILogHandler _logHandler;
        private readonly IPurpleZoneAgentService _purpleZoneAgentService;
        private readonly Lazy<IGameServiceStatusProvider> _lazyGameServiceStatusProvider;
        private readonly IGameInfoManager _gameInfoManager;
        /// <summary>
        /// Games whose run state is checked.
        /// </summary>
        private IList<string> _checkRunGameList;
        /// <summary>
        /// Holds the subscriptions that are released on dispose.
        /// </summary>
        private CompositeDisposable _disposable;
        /// <summary>
        /// Guards against a second dispose.
        /// </summary>
        private bool _disposed;
        /// <summary>
        /// Value used at run time, starting from GracePeriodSecond.
        /// </summary>
        private double _gracePeriodSecond;
        /// <summary>
        /// Value used at run time, starting from InternalSecond.
        /// </summary>
        private double _intervalSecond;
        private bool _ready;
        /// <summary>
        /// Read only view of the users currently playing.
        /// </summary>
        private ReadOnlyObservableCollection<PlayingGameUser> _gameUsers;
        private EventHandler<GameUserEventArgs> _gameUserEventHandler;
    }
}
