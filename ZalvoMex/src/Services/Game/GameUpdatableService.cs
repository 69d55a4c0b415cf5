/*
 * Lists the installed builds in service that could be updated now, and hands the checkable-status
 * query on to the play manager.
 */
using Formula.Core;
using Formula.Data.Game;
using Formula.Data.GameServices;
using Formula.Data.Models;
using Formula.Services.Log.Handlers;
using ZalvoMex.Services.Presenters;
using System.Linq;
using System.Threading.Tasks;
using ZalvoMex.Managers;

namespace ZalvoMex.Services.Game
{
    /// <summary>
    /// Decides whether installed games can be updated.
    /// </summary>
    public class GameUpdatableService : IGameUpdatableService
    {
        private readonly IMyGameService _myGameService;
        private readonly IGameInfoManager _gameInfoManager;
        private readonly IGamePlayManager _gamePlayManager;
        private readonly ILogHandler _logHandler;
        private readonly IProgressContextManager _progressContextManager;

        public GameUpdatableService(IMyGameService myGameService, IGameInfoManager gameInfoManager, IGamePlayManager gamePlayManager, ILogHandler logHandler,
            IProgressContextManager progressContextManager)
        {
            _myGameService = myGameService;
            _gameInfoManager = gameInfoManager;
            _gamePlayManager = gamePlayManager;
            _logHandler = logHandler;
            _progressContextManager = progressContextManager;
        }

        /// <summary>
        /// The installed builds in service that no job works on now: whether each needs its update
        /// is asked when it is started.
        /// </summary>
        public GameInfo[] GetUpdateRequiredGameInfos()
        {
            // A null list counts as empty. Only builds that the catalogue validates and whose
            // context status is exactly Installed are kept, so one that is installing, updating,
            // checking files or uninstalling is left out.
            var gameInfos = (_myGameService.InServiceInstalledGames ?? new GameGroupInfo[0])
                .SelectMany(x => x.GameInfos)
                .Where(x => _gameInfoManager.ValidateGameInfo(x) && _progressContextManager.Get(x.BuildId).GameServiceStatus == GameServiceStatus.Installed)
                .ToArray();
            _logHandler.Debug($"[GameUpdatableService] {gameInfos.Length} builds may update");
            return gameInfos;
        }

        /// <summary>
        /// The play manager hands this to GameStatusManager, which also stores the status as the
        /// build's common status, so this query writes as well as reads.
        /// </summary>
        public Task<GameServiceStatus> GetGameCheckableStatusAsync(GameInfo gameInfo) => _gamePlayManager.GetOrUpdateGameCheckableStatusAsync(gameInfo);
    }
}
