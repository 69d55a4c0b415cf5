using Formula.Data.Game;
using Formula.Data.GameServices;
using Formula.Services.Log.Handlers;
using ZalvoMex.Models;
using ZalvoMex.Models.GameUsers;
using ZalvoMex.Models.UserGens;
using ZalvoMex.Services.ThirdPartySignIn.GameLiveMonitors;
using ZalvoMex.Services.UpdateCenter;
using System.Reactive;
using System.Reactive.Disposables;
using System.Reactive.Linq;

namespace ZalvoMex.Services.Game
{
    /// <summary>
    /// Keeps game play state and progress in step with app events; Start and Stop bound its
    /// subscriptions.
    /// </summary>
    public class GameContentsController : IGameContentsController
    {
        private readonly AppSettingProcessor _appSettingProcessor;
        private readonly IGameChecker _gameChecker;
        private readonly IGamePlayManager _gamePlayManager;
        private readonly IGamePlayMonitor _gamePlayMonitor;
        private readonly IGameUserContext _gameUserContext;
        private readonly ILogHandler _logHandler;
        private readonly IGameInfoManager _gameInfoManager;
        private readonly IProgressContextManager _progressContextManager;
        private readonly SelfUpdateContext _selfUpdateContext;
        private bool _disposed;
        /// <summary>
        /// Holds subscriptions made by Start; disposing it ends them, so it is replaced rather than
        /// reused after Stop.
        /// </summary>
        private CompositeDisposable _generalEventDisposables;
    }
}
