using Formula.Agents.Extensions;
using Formula.Agents.Models;
using Formula.Core.Extensions;
using Formula.Services.Log.Handlers;
using ZalvoMex.Services.Dialog;
using ZalvoMex.Services.Modules;
using System.Threading.Tasks;
using Formula.Core.Local;
using Formula.Services.Platform.Common;
using ZalvoMex.Common.AgentCommand;
using ZalvoMex.Events;
using ZalvoMex.Models;
using static Formula.Core.Extensions.TaskExtensions;

namespace ZalvoMex.Services.Agent
{
    /// <summary>
    /// 에이전트 내에 각 모듈별 에이전트 실행 관리
    /// </summary>
    public class PurpleBoxService : IPurpleBoxService
    {
        /// <summary>
        /// Time limits for running a box, upper and default.
        /// </summary>
        private const int MaxRunPurpleBoxTimeout = 120;

        private const int DefaultPurpleBoxTimeout = 30;

        /// <summary>
        /// How many times a failed run is tried.
        /// </summary>
        private const int RetryCount = 3;

        private readonly IDialogMessageService _dialogMessageService;

        private readonly ILogHandler _logHandler;

        private readonly IModuleChecker _moduleChecker;

        private readonly IModuleService _moduleService;

        private readonly IModuleServiceContextManager _moduleServiceContextManager;

        private readonly IPurpleBoxSender _purpleBoxSender;

        private readonly IPurpleTalkSender _purpleTalkSender;

        private readonly IPurpleZoneAgentService _purpleZoneAgentService;

        /// <summary>
        /// Counts box runs.
        /// </summary>
        private int _executionCount;
    }
}
