/*
 * Runs the box module through the agent and sends the box and its chat module their tokens and
 * commands. Each path first looks up the box module's context from the context manager. When there
 * is none, it logs and does nothing more. Tokens come from the signed-in main user for that
 * context's game id. Token sends go through the box or chat sender, while chat settings and GoTo
 * messages go straight to the agent under the chat code. The only mutable state is a run counter
 * that labels log lines.
 */
using Formula.Agents.Models;
using Formula.Core.Extensions;
using Formula.Infrastructure.Logis;
using Formula.Services.Log.Handlers;
using ZalvoMex.Services.Dialog;
using ZalvoMex.Services.Modules;
using System.Threading.Tasks;
using ZalvoMex.Events;
using ZalvoMex.Models;
using static Formula.Core.Extensions.TaskExtensions;
using System;
using System.Globalization;
using System.Threading;
using Formula.Data.Modules;

namespace ZalvoMex.Services.Agent
{
    /// <summary>
    /// 에이전트 내에 각 모듈별 에이전트 실행 관리
    /// </summary>
    public class PurpleBoxService : IPurpleBoxService
    {
        /// <summary>
        /// Upper bound on the Delay given to a run. With a step of 30 and three attempts the delays
        /// are 30, 60 and 90, so the cap of 120 is not reached with the present constants.
        /// </summary>
        private const int MaxRunPurpleBoxTimeout = 120;

        /// <summary>
        /// Delay step per attempt: attempt n asks for n times this value.
        /// </summary>
        private const int DefaultPurpleBoxTimeout = 30;

        /// <summary>
        /// Number of run attempts before the run counts as failed and the user may be alerted.
        /// </summary>
        private const int RetryCount = 3;

        /// <summary>
        /// Box codes of the box and of its chat module, as their handlers are registered.
        /// </summary>
        private const string PurpleBoxCode = nameof(ModulePods.PurpleBox);

        /// <summary>
        /// Box code under which the agent addresses messages to the chat module.
        /// </summary>
        private const string PurpleTalkCode = "talk";

        private readonly IDialogMessageService _dialogMessageService;

        private readonly ILogHandler _logHandler;

        /// <summary>
        /// The service network and the machine's id, which the box is told with its run.
        /// </summary>
        private readonly ILogisService _logisService;

        private readonly IModuleChecker _moduleChecker;

        private readonly IModuleService _moduleService;

        private readonly IModuleServiceContextManager _moduleServiceContextManager;

        private readonly IPurpleBoxSender _purpleBoxSender;

        private readonly IPurpleTalkSender _purpleTalkSender;

        private readonly IPurpleZoneAgentService _purpleZoneAgentService;

        /// <summary>
        /// Counts runs across calls and is incremented atomically, so the log lines of overlapping
        /// runs can be told apart.
        /// </summary>
        private int _executionCount;

        public PurpleBoxService(IDialogMessageService dialogMessageService, ILogHandler logHandler, ILogisService logisService, IModuleChecker moduleChecker, IModuleService moduleService,
                                IModuleServiceContextManager moduleServiceContextManager, IPurpleBoxSender purpleBoxSender, IPurpleTalkSender purpleTalkSender,
                                IPurpleZoneAgentService purpleZoneAgentService)
        {
            _dialogMessageService = dialogMessageService;
            _logHandler = logHandler;
            _logisService = logisService;
            _moduleChecker = moduleChecker;
            _moduleService = moduleService;
            _moduleServiceContextManager = moduleServiceContextManager;
            _purpleBoxSender = purpleBoxSender;
            _purpleTalkSender = purpleTalkSender;
            _purpleZoneAgentService = purpleZoneAgentService;
        }

        /// <summary>
        /// Runs the box of the configured module with the signed-in user's token; a failed run is
        /// tried again, each time giving the box longer to come up. A run the user asked for tells
        /// the user when it fails.
        /// </summary>
        public async Task<bool> ExecutePurpleBoxAsync(PurpleBoxExecuteContext purpleBoxExecuteContext)
        {
            // Without the box module's context there is no game id for the token, so the run ends
            // with false. GetPurpleBoxContext has already logged the reason.
            var context = GetPurpleBoxContext();
            if (context == null)
                return false;

            var mainUser = UserContext.MainUser;
            // With no signed-in user, the token is empty, IsLogin is false and CountryCode is
            // null. Show is false only for a background run, and a missing option becomes empty
            // text.
            var parameter = new PurpleBoxParameter
            {
                Token = await GetTokenAsync(context), PurpleBoxCode = PurpleBoxCode, ServiceNetwork = _logisService.ServiceNetwork, DeviceId = _logisService.MachineId,
                Language = CultureInfo.CurrentUICulture.Name,
                CountryCode = mainUser?.Info.Country, IsLogin = mainUser != null, Show = purpleBoxExecuteContext.ExecuteOption != ModuleExecuteOption.Background,
                Message = purpleBoxExecuteContext.Option ?? string.Empty
            };
            // Taken once per call, before the attempts, so every attempt of one run logs the same
            // number.
            var execution = Interlocked.Increment(ref _executionCount);
            for (var attempt = 1; attempt <= RetryCount; attempt++)
            {
                // Example: attempt 1 gets 30, attempt 2 gets 60 and attempt 3 gets 90, each capped
                // at 120 by Math.Min.
                parameter.Delay = Math.Min(DefaultPurpleBoxTimeout * attempt, MaxRunPurpleBoxTimeout);
                // The same parameter object is reused for every attempt; only its Delay changes
                // between attempts.
                var result = await _purpleZoneAgentService.RunPurpleBoxAsync(parameter);
                _logHandler.Debug($"[PurpleBoxService] run {execution}, try {attempt}: {result.IsSuccess} ({result.Code})");
                if (result.IsSuccess)
                    return true;
            }

            // An automatic run fails without a message. A run the user asked for shows the alert
            // only after all three attempts have failed.
            if (!purpleBoxExecuteContext.IsAutoRun)
                _dialogMessageService.ShowAlertMessage("PurpleBox could not start. Try again later.");
            return false;
        }

        /// <summary>
        /// The chat receiver calls this without awaiting it. Without a box context nothing is sent,
        /// and the chat module gets no answer.
        /// </summary>
        public async Task SendPurpleTalkTokenAsync()
        {
            var context = GetPurpleBoxContext();
            if (context != null)
                _purpleTalkSender.SendToken(await GetTokenAsync(context));
        }

        /// <summary>
        /// Same flow as the chat token, but the token goes out through the box's own sender and box
        /// code.
        /// </summary>
        public async Task SendPurpleBoxTokenAsync()
        {
            var context = GetPurpleBoxContext();
            if (context != null)
                _purpleBoxSender.SendToken(await GetTokenAsync(context));
        }

        /// <summary>
        /// Setting commands are built by the chat sender and go straight to the agent under the
        /// chat code, without checking whether the box runs.
        /// </summary>
        public Task SendPurpleTalkSettingCommandAsync(PurpleTalkSettingCommand purpleTalkSettingCommand) =>
            _purpleZoneAgentService.SendPurpleBoxMessageAsync(PurpleTalkCode, _purpleTalkSender.GetPurpleTalkSettingCommonMessage(purpleTalkSettingCommand));

        /// <summary>
        /// The box is run through the module service first when it is not running.
        /// </summary>
        public async Task SendPurpleTalkGoToCommandAsync(object info, ModuleExecuteOption moduleExecuteOption = ModuleExecuteOption.Foreground)
        {
            // If the checker reports that the box is not running, the box is started through the
            // module service first. If that start also fails, the navigation is dropped. When the
            // box already runs, ExecuteAsync is not called.
            if (!await _moduleChecker.CheckRunAsync(ModulePods.PurpleBox)
                && !await _moduleService.ExecuteAsync(ModulePods.PurpleBox, new PurpleBoxExecuteContext(moduleExecuteOption)))
                return;

            // The info object is serialized to JSON by the chat sender and becomes the argument of
            // a GoTo message.
            await _purpleZoneAgentService.SendPurpleBoxMessageAsync(PurpleTalkCode, new PurpleBoxCommonMessage { Function = "GoTo", Arg = _purpleTalkSender.GetCommonMessageString(info) });
        }

        /// <summary>
        /// A null result means the box module has no context. Every caller treats that as a reason
        /// to send or run nothing.
        /// </summary>
        private IModuleServiceContext GetPurpleBoxContext()
        {
            var context = _moduleServiceContextManager.Get(ModulePods.PurpleBox);
            if (context == null)
                _logHandler.WriteError("[PurpleBoxService] the box module is not configured");
            return context;
        }

        /// <summary>
        /// The signed-in user's token for the box's app; empty when no one is signed in.
        /// </summary>
        private static Task<string> GetTokenAsync(IModuleServiceContext context) =>
            UserContext.MainUser?.GetTokenAsync(context.GameId) ?? Task.FromResult(string.Empty);
    }
}
