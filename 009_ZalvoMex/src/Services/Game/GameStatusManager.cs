using Formula.Core;
using Formula.Data.Common.Game;
using Formula.Data.Game;
using Formula.Data.GameServices;
using Formula.Data.Models;
using Formula.Services.Log.Handlers;
using ZalvoMex.Enums;
using ZalvoMex.Events;
using ZalvoMex.Models;
using ZalvoMex.Models.GameUsers;
using ZalvoMex.Services.Presenters;
using ZalvoMex.Services.UpdateCenter;
using ZalvoMex.UI.Models;
using System.Reactive.Linq;
using System.Windows;

namespace ZalvoMex.Services.Game
{
    /// <summary>
    /// Keeps each game's displayed status in step with its service status and tasks.
    /// </summary>
    public class GameStatusManager : IGameStatusManager
    {
        private readonly IGameServiceStatusProvider _gameServiceStatusProvider;
        private readonly IGameUserStateHandler _gameUserStateHandler;
        private readonly IProgressContextManager _progressContextManager;
        private readonly SelfUpdateContext _selfUpdateContext;
        private readonly IPresenterServiceProvider _presenterServiceProvider;
        private readonly IGameUserContext _gameUserContext;
        private readonly IGameChecker _gameChecker;
        private readonly ILogHandler _logHandler;
        /// <summary>
        /// Per-game task managers that order status updates.
        /// </summary>
        private readonly GameTaskManager _gameTaskManager;
    }
}
