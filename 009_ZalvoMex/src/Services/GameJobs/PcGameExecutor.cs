using ZalvoMex.Common.Collection;
using ZalvoMex.Options;
using System;
using Autofac;
using Formula.Core.Handlers;
using Formula.Data.Game;
using Formula.Data.UpdateSystem;
using Formula.Services.ClientAim;
using Formula.Services.Log;
using Formula.Services.Log.Models.Logis.Params;
using Formula.Services.CALVENIX;
using Formula.Services.CALVENIXMenu;
using INGP10 = Formula.Services.CALVENIX.INGP10;
using Formula.Infrastructure.LogD;
using Formula.Core.AppService;
using Formula.Data.GameServices.Constants;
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
    }
}
