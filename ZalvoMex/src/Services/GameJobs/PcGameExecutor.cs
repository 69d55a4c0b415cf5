using System;
using System.Diagnostics;
using System.IO;
using System.Threading;
using System.Threading.Tasks;
using Formula.Data.Modules;
using Formula.Services.Log.Handlers;
using ZalvoMex.Models;
using ZalvoMex.Models.GameUsers;
using ZalvoMex.Services.GameJobs.GameExecutor;
using Formula.Core.Handlers;
using Formula.Data.Game;
using Formula.Services.Log;
using Formula.Services.Log.Models.Logis.Params;
using Formula.Infrastructure.LogD;
using ZalvoMex.Handlers;
using ZalvoMex.Services.Game;
using ZalvoMex.Services.Modules;
using ZalvoMex.Services.Agent;

namespace ZalvoMex.Services.GameJobs
{
    /// <summary>
    /// Starts a PC game, checks the helper modules it depends on and applies role options and
    /// shared memory.
    /// </summary>
    public class PcGameExecutor : GameExecutorBase<GameExecuteContext>
    {
        /// <summary>
        /// Maximum wait for the game process, in milliseconds: 120000 ms is 2 minutes.
        /// </summary>
        private const int ProcessWaitingTimeout = 120000;

        private readonly ICorePropertyHandler _corePropertyHandler;
        private readonly GameSettingHandler _gameSettingHandler;
        private readonly IGameUserContext _gameUserContext;
        private readonly IModuleChecker _moduleChecker;
        private readonly IPurpleZoneAgentService _purpleZoneAgentService;
        /// <summary>
        /// One instance is kept, so repeated values do not come from new seeds created close
        /// together in time.
        /// </summary>
        private readonly Random _purpleZoneRandom;
        private readonly IRoleOptionProvider _roleOptionProvider;
        private readonly ISharedMemoryHandler _sharedMemoryHandler;

        /// <summary>
        /// The user the job's game runs for, once it is started.
        /// </summary>
        private GameUser _gameUser;

        public PcGameExecutor(ICorePropertyHandler corePropertyHandler, GameSettingHandler gameSettingHandler, IGameUserContext gameUserContext, IModuleChecker moduleChecker,
            IPurpleZoneAgentService purpleZoneAgentService, IRoleOptionProvider roleOptionProvider, ISharedMemoryHandler sharedMemoryHandler, ILogHandler logHandler)
            : base(logHandler)
        {
            _corePropertyHandler = corePropertyHandler;
            _gameSettingHandler = gameSettingHandler;
            _gameUserContext = gameUserContext;
            _moduleChecker = moduleChecker;
            _purpleZoneAgentService = purpleZoneAgentService;
            _roleOptionProvider = roleOptionProvider;
            _sharedMemoryHandler = sharedMemoryHandler;
            _purpleZoneRandom = new Random();
        }

        /// <summary>
        /// One process per user and game: a second start while the first runs is refused, and so
        /// is a start while the PurpleZone module updates (unless the role skips module updates).
        /// The game gets the arguments of the context; the agent is told of the account.
        /// </summary>
        protected override async Task<(Process Process, string Error)> StartProcessAsync(GameExecuteContext context, CancellationToken cancellationToken)
        {
            var gameId = context.GameInfo.GameId;
            var userGuid = context.GameArgumentsInfo.UserInfo?.UserId;
            if (!_gameUserContext.TryBeginRunningProcessByGameId(userGuid, gameId, out var runningGameUser))
            {
                return (null, $"{gameId} already runs for {runningGameUser.UserId}.");
            }

            _gameUser = _gameUserContext.GetGameUser(userGuid, context.GameInfo.BuildId);

            if (!_roleOptionProvider.GetNoModuleUpdate() && await _moduleChecker.CheckUpdatingAsync(ModulePods.PurpleZone).ConfigureAwait(false))
            {
                _gameUserContext.SetIsRunningProcessByGameId(_gameUser, false);
                return (null, "The PurpleZone module is updating.");
            }

            var path = context.GameExeFileInfo.Path;
            Process process;
            try
            {
                process = Process.Start(new ProcessStartInfo(path, context.GameArgumentsInfo.ToArguments())
                {
                    UseShellExecute = false,
                    WorkingDirectory = Path.GetDirectoryName(path),
                });
            }
            catch (Exception)
            {
                // A game that did not start does not run for the user.
                _gameUserContext.SetIsRunningProcessByGameId(_gameUser, false);
                throw;
            }

            _gameUser.ProcessId = process.Id;
            _gameUser.PlayingStatus = GamePlayingStatus.Playing;
            if (_purpleZoneAgentService.IsConnected)
            {
                await _purpleZoneAgentService.AddAccountAsync(userGuid, gameId).ConfigureAwait(false);
            }

            return (process, null);
        }

        /// <summary>
        /// The user plays no more: the process is gone before the playing status's change is heard.
        /// </summary>
        protected override void OnProcessExited(GameExecuteContext context, Process process)
        {
            _gameUser.ProcessId = null;
            _gameUserContext.SetIsRunningProcessByGameId(_gameUser, false);
            _gameUser.PlayingStatus = GamePlayingStatus.None;
        }
    }
}
