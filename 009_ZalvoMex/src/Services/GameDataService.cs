namespace ZalvoMex.Services
{
    using System;
    using System.Collections.Concurrent;
    using System.Collections.Generic;
    using System.Threading.Tasks;
    using System.Windows.Threading;

    using Formula.Core;
    using Formula.Data.Game;
    using Formula.Data.Info;
    using Formula.Services.Log.Logging;
    using Formula.Services.Log.Handlers;
    using Formula.Services.Platform.Data.Essentials.Settings;
    using Formula.Services.Platform.Data.PurpleConsole.Request;
    using Formula.Services.Platform.Data.PurpleConsole.Response;

    using ZalvoMex.Common.Shared;
    using ZalvoMex.Handlers;
    using ZalvoMex.Managers;
    using ZalvoMex.Models;
    using ZalvoMex.Models.GameUsers;
    using ZalvoMex.Services.Dialog;
    using ZalvoMex.Services.Game;
    using ZalvoMex.Services.Menu;

    /// <summary>
    /// Loads game catalogue data; concurrent requests for the same key share one in-flight Lazy
    /// task.
    /// </summary>
    public class GameDataService : IGameDataService
    {
        /// <summary>
        /// Seconds to wait for the first full game list before giving up.
        /// </summary>
        private const int FirstGetAllGameApiFireTimeoutSeconds = 5;

        /// <summary>
        /// Keys ignore case, so "ABC" and "abc" share one load; Lazy makes the fetch start only
        /// once per key.
        /// </summary>
        private readonly ConcurrentDictionary<string, Lazy<Task<ApiResponseResult<GameResponse>>>> _inflightGameLoads = new ConcurrentDictionary<string, Lazy<Task<ApiResponseResult<GameResponse>>>>(StringComparer.OrdinalIgnoreCase);

        private readonly ConcurrentDictionary<string, Lazy<Task<ApiResponseResult<IEnumerable<GameResponse>>>>> _inflightGameListLoads = new ConcurrentDictionary<string, Lazy<Task<ApiResponseResult<IEnumerable<GameResponse>>>>>(StringComparer.OrdinalIgnoreCase);

        private readonly IAppsFlyerHandlerManager _appsFlyerHandlerManager;

        private readonly IMaintenanceHandler _maintenanceHandler;

        private readonly IProgressContextManager _progressContextManager;

        private readonly IMyGameService _myGameService;

        private readonly IMenuBadgeService _menuBadgeService;

        private readonly Lazy<IGamePlayManager> _lazyGamePlayManager;

        private readonly Lazy<IRoleOptionProvider> _lazyRoleOptionProvider;

        private readonly GameInfoFactory _gameInfoFactory;

        private readonly IGameInfoManager _gameInfoManager;

        private readonly IGameMenuProvider _gameMenuProvider;

        private readonly Lazy<IGameContext> _lazyGameContext;

        private readonly Lazy<IGameUserContext> _lazyGameUserContext;

        private readonly Lazy<ILogHandler> _lazyLogHandler;

        private readonly INavigationViewContext _navigationViewContext;

        private readonly Lazy<IAppServiceContainer> _lazyAppServiceContainer;

        /// <summary>
        /// Handler for GameDataStatus changes.
        /// </summary>
        private EventHandler<GameDataStatus> _gameDataStatusChanged;

        private GameDataStatus _gameDataStatus;
    }
}
