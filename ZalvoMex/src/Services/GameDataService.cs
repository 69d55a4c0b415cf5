/*
 * Loads the game catalogue from the partner game data manager into the game info manager, the game
 * menus and the game users. Full-list loads go through GetGameListAsync and one-group loads
 * through LoadGameInfoAsync. Each keeps in-flight loads in a dictionary of Lazy tasks, so callers
 * arriving during a fetch await the same task, and the entry is removed when the fetch ends so the
 * next call fetches anew. Loaded games become game groups through the info factory, and each
 * group's builds are handed to the game user context. Full-list loads report progress through
 * DataStatus and its changed event.
 */
namespace ZalvoMex.Services
{
    using System;
    using System.Collections.Concurrent;
    using System.Collections.Generic;
    using System.Linq;
    using System.Threading.Tasks;
    using System.Windows.Threading;

    using Formula.Core;
    using Formula.Core.Extensions;
    using Formula.Core.IoC;
    using Formula.Data.GameServices;
    using Formula.Domain;
    using Formula.Data.Game;
    using Formula.Services.Log.Handlers;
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

        /// <summary>
        /// Keyed by country and language joined with an underscore, so lists in different languages
        /// load separately.
        /// </summary>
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

        /// <summary>
        /// Holds the enum's default until the first load; it is written only through SetDataStatus.
        /// </summary>
        private GameDataStatus _gameDataStatus;

        public GameDataService(IAppsFlyerHandlerManager appsFlyerHandlerManager, IMaintenanceHandler maintenanceHandler, IProgressContextManager progressContextManager,
                               IMyGameService myGameService, IMenuBadgeService menuBadgeService, Lazy<IGamePlayManager> lazyGamePlayManager,
                               Lazy<IRoleOptionProvider> lazyRoleOptionProvider, GameInfoFactory gameInfoFactory, IGameInfoManager gameInfoManager,
                               IGameMenuProvider gameMenuProvider, Lazy<IGameContext> lazyGameContext, Lazy<IGameUserContext> lazyGameUserContext,
                               Lazy<ILogHandler> lazyLogHandler, INavigationViewContext navigationViewContext, Lazy<IAppServiceContainer> lazyAppServiceContainer)
        {
            _appsFlyerHandlerManager = appsFlyerHandlerManager;
            _maintenanceHandler = maintenanceHandler;
            _progressContextManager = progressContextManager;
            _myGameService = myGameService;
            _menuBadgeService = menuBadgeService;
            _lazyGamePlayManager = lazyGamePlayManager;
            _lazyRoleOptionProvider = lazyRoleOptionProvider;
            _gameInfoFactory = gameInfoFactory;
            _gameInfoManager = gameInfoManager;
            _gameMenuProvider = gameMenuProvider;
            _lazyGameContext = lazyGameContext;
            _lazyGameUserContext = lazyGameUserContext;
            _lazyLogHandler = lazyLogHandler;
            _navigationViewContext = navigationViewContext;
            _lazyAppServiceContainer = lazyAppServiceContainer;
        }

        public GameDataStatus DataStatus => _gameDataStatus;

        /// <summary>
        /// Handlers run synchronously inside SetDataStatus, on whatever thread the load resumed on
        /// after its awaits.
        /// </summary>
        public event EventHandler<GameDataStatus> DataStatusChanged { add => _gameDataStatusChanged += value; remove => _gameDataStatusChanged -= value; }

        /// <summary>
        /// The first load of the catalogue waits for the list at most FirstGetAllGameApiFireTimeoutSeconds.
        /// </summary>
        public Task InitializeGameInfosAsync() => LoadGameInfosAsync(FirstGetAllGameApiFireTimeoutSeconds);

        /// <summary>
        /// No timeout is passed from here.
        /// </summary>
        public Task LoadGameInfosAsync() => LoadGameInfosAsync(null);

        public async Task LoadGameInfosIfNotInitializedAsync(IEnumerable<GroupId> groupIds)
        {
            foreach (var groupId in groupIds)
            {
                // Groups load one after another. An exception from one leaves the loop, and the
                // remaining groups are not loaded.
                await LoadGameInfoIfNotInitializedAsync(groupId);
            }
        }

        /// <summary>
        /// The game menus, with their titles in the language.
        /// </summary>
        public async Task LoadGameTitleInfosAsync(AppLanguage appLanguage)
        {
            // Joins any in-flight list load for the same country and language, and takes that
            // load's timeout.
            var result = await GetGameListAsync(appLanguage, null);
            if (result.Status == ApiResponseStatus.Failure)
            {
                // On failure the menus and titles are left as they were.
                return;
            }

            // The provider reuses menus the navigation already holds for a group and makes the
            // others new.
            _navigationViewContext.AddOrUpdateGameMenu(_gameMenuProvider.AddOrUpdatePurpleHomeMenuItems(result.Data.ToArray()));
            // Every menu of the navigation, not only these, then takes its title from the game
            // info manager.
            _gameMenuProvider.UpdatePurpleHomeMenusTitle();
        }

        /// <summary>
        /// The tooltip of each build in the language.
        /// </summary>
        public async Task LoadGameTooltipInfosAsync(AppLanguage appLanguage)
        {
            foreach (var gameInfo in _gameInfoManager.GetGameInfos())
            {
                // One request per build, in turn; a failed request keeps the build's earlier
                // tooltip.
                var result = await _lazyAppServiceContainer.Value.PartnersGameDataManager.GetBuildTooltipAsync(gameInfo.BuildId, GetCountry(), appLanguage);
                if (result.Status != ApiResponseStatus.Failure)
                {
                    gameInfo.Tooltip = result.Data;
                }
            }
        }

        /// <summary>
        /// One group's game, fetched again by its code (a group not in the catalogue yet by its own id); loads of
        /// the same game share one request.
        /// </summary>
        public async Task LoadGameInfoAsync(GroupId groupId)
        {
            var gameContext = _lazyGameContext.Value;
            // A group known to the manager loads by its game code; an unknown group loads by its
            // own id value.
            var gameCode = _gameInfoManager.GetGameGroupInfo(groupId)?.GameCode ?? groupId.Value;
            // Set before the shared load, so each caller's group shows Loading even when the
            // caller joins a fetch already in flight.
            gameContext.SetGameGroupLoadState(groupId, GameGroupLoadState.Loading);
            // The factory reads country and language when the Lazy first runs, so a caller that
            // joins gets the first caller's country and language.
            var load = _inflightGameLoads.GetOrAdd(gameCode, code => new Lazy<Task<ApiResponseResult<GameResponse>>>(() =>
                _lazyAppServiceContainer.Value.PartnersGameDataManager.GetGameInfoAsync(code, GetCountry(), GetAppLanguage())));
            try
            {
                // An exception from the fetch leaves the group at Loading; only a Failure status
                // sets Failed.
                var result = await load.Value;
                if (result.Status == ApiResponseStatus.Failure)
                {
                    gameContext.SetGameGroupLoadState(groupId, GameGroupLoadState.Failed);
                    return;
                }

                // Adding the game also updates the game users of its groups.
                await AddOrUpdateAsync(new[] { result.Data });
                gameContext.SetGameGroupLoadState(groupId, GameGroupLoadState.Loaded);
            }
            finally
            {
                // Removed on every outcome, so a finished or failed load is never reused, and a
                // later caller starts a new fetch.
                _inflightGameLoads.TryRemove(gameCode, out _);
            }
        }

        /// <summary>
        /// A group the manager already holds is never fetched again here.
        /// </summary>
        public Task LoadGameInfoIfNotInitializedAsync(GroupId groupId) => _gameInfoManager.HasKey(groupId) ? Task.CompletedTask : LoadGameInfoAsync(groupId);

        /// <summary>
        /// The container's game service is null between its Cleanup and the next Update.
        /// </summary>
        public Task<PlayStatusInfo> GetPlayStatusAsync(GameInfo gameInfo) => _lazyAppServiceContainer.Value.GameService.GetPlayStatusAsync(gameInfo);

        public async Task ReloadMyGameAsync(bool forceUpdate)
        {
            // The three categories are refreshed before the development-games badge count is
            // recomputed.
            await _myGameService.UpdateMyGamesAsync(forceUpdate, MyGameCategory.PlayGames, MyGameCategory.InstalledGames, MyGameCategory.TestingGames);
            _menuBadgeService.UpdateDevelopmentGamesMenuCount();
        }

        /// <summary>
        /// The whole catalogue into the game info manager; loads of the same list share one request. A list that
        /// can't be had leaves the status at the error, told apart when the network failed.
        /// </summary>
        private async Task LoadGameInfosAsync(int? timeoutSeconds)
        {
            // Listeners see Loading first, then Loaded, NetworkError or Error.
            SetDataStatus(GameDataStatus.Loading);
            try
            {
                // For example, InitializeGameInfosAsync passes 5 seconds here, while
                // LoadGameInfosAsync passes none.
                var result = await GetGameListAsync(GetAppLanguage(), timeoutSeconds);
                if (result.Status == ApiResponseStatus.Failure)
                {
                    // A Failure status counts as a network error, whatever its cause.
                    SetDataStatus(GameDataStatus.NetworkError);
                    return;
                }

                await AddOrUpdateAsync(result.Data);
                SetDataStatus(GameDataStatus.Loaded);
            }
            catch (Exception e)
            {
                _lazyLogHandler.Value.WriteError(e.ToString());
                // The full exception is logged; CheckNetworkError chooses between NetworkError and
                // Error.
                SetDataStatus(e.CheckNetworkError() ? GameDataStatus.NetworkError : GameDataStatus.Error);
            }
        }

        /// <summary>
        /// The games into the game info manager; each group's builds get the game users of the signed-in main
        /// user and sub-users.
        /// </summary>
        private async Task AddOrUpdateAsync(IEnumerable<GameResponse> games)
        {
            foreach (var gameGroupInfo in _gameInfoFactory.AddOrUpdate(games))
            {
                // An empty process list goes with each group, so its users are added or updated
                // with no running processes.
                await _lazyGameUserContext.Value.AddOrUpdateGameUserAsync(gameGroupInfo.GroupId, gameGroupInfo.GameInfos, Enumerable.Empty<GameProcessInfo>());
            }
        }

        private async Task<ApiResponseResult<IEnumerable<GameResponse>>> GetGameListAsync(AppLanguage appLanguage, int? timeoutSeconds)
        {
            var country = GetCountry();
            var key = $"{country}_{appLanguage}";
            // Country, language and timeout are fixed by the caller that creates the entry; later
            // callers with the same key share that fetch.
            var load = _inflightGameListLoads.GetOrAdd(key, _ => new Lazy<Task<ApiResponseResult<IEnumerable<GameResponse>>>>(() =>
                _lazyAppServiceContainer.Value.PartnersGameDataManager.GetAllGameListAsync(country, appLanguage, timeoutSeconds: timeoutSeconds)));
            try
            {
                return await load.Value;
            }
            finally
            {
                _inflightGameListLoads.TryRemove(key, out _);
            }
        }

        /// <summary>
        /// Read from the game service the container built for the current user.
        /// </summary>
        private string GetCountry() => _lazyAppServiceContainer.Value.GameService.Country;

        /// <summary>
        /// The language the user set for the launcher.
        /// </summary>
        private static AppLanguage GetAppLanguage() => IoC.Resolve<AppSettingService>().GetSetting<GeneralSetting>().AppLanguage;

        private void SetDataStatus(GameDataStatus gameDataStatus)
        {
            _gameDataStatus = gameDataStatus;
            // The field is set before handlers run, so DataStatus already reads the new value
            // inside them.
            _gameDataStatusChanged?.Invoke(this, gameDataStatus);
        }
    }
}
