/*
 * Turns the agent process's command-and-reply protocol into awaitable calls and routes its pushes
 * to the launcher. RequestAsync queues a completion source under the command name, sends through
 * the manager's remote and waits. The base handler's OnResponse, OnError and OnUseGameOverlay
 * overrides complete the oldest waiting source of that command, while OnDisconnected and Cleanup
 * complete all of them with null. Instance names of added accounts are kept by game id and user
 * guid, so notification, close and run checks can address a user's instance. Update pushes reach
 * the handlers that StartUpdateAsync registered under their tag, and Send refuses every request
 * while the manager reports no connection, so calls then return false or null at once.
 */
using Formula.Agents.Handlers;
using Formula.Agents.Managers;
using Formula.Agents.PurpleBox;
using Formula.Agents.PurpleOn;
using Formula.Core;
using Formula.Core.Handlers;
using Formula.Data.Game;
using Formula.InjectionServices.Loggers;
using Formula.Install;
using Formula.Services.Log.Handlers;
using Formula.Services.Platform;
using Formula.Services.Platform.Data;
using Formula.Services.Platform.Services;
using Formula.Storage;
using Formula.Updaters;
using Formula.Updaters.Data;
using ZalvoMex.Events;
using ZalvoMex.Extensions;
using ZalvoMex.Handlers;
using ZalvoMex.Managers;
using ZalvoMex.Models;
using ZalvoMex.Models.Install;
using ZalvoMex.PolicyValidator;
using ZalvoMex.Services.Dialog;
using ZalvoMex.Services.Game;
using ZalvoMex.Services.GameJobs;
using ZalvoMex.Services.Install;
using ZalvoMex.Services.Logging;
using ZalvoMex.Services.Modules;
using ZalvoMex.Services.Notifications;
using ZalvoMex.Services.Presenters;
using ZalvoMex.Services.Script;
using ZalvoMex.Services.SignIn;
using ZalvoMex.Services.UpdateCenter;
using ZalvoMex.Services.UpdateSystem;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Threading.Tasks;
using Formula.Agents.Models;
using Newtonsoft.Json;
using PurpleAgentRemote;
using PurpleAgentRemote.protocol;
using System.Reactive;
using System.Reactive.Disposables;
using System.Reactive.Linq;
using System.Web;

namespace ZalvoMex.Services.Agent
{
    public sealed class PurpleZoneAgentService : PurpleZoneAgentEventHandlerBase, IPurpleZoneAgentService, IDisposable
    {
        /// <summary>
        /// Source id of box modules: outgoing common messages carry it, and OnCommon sends incoming
        /// ones that carry it to the box handlers instead of the SDK handlers.
        /// </summary>
        private const string PurpleBoxGameId = "PurpleBox";

        /// <summary>
        /// Seconds a request waits for the agent's reply; a box run may take up to
        /// MaxRunPurpleBoxTimeout.
        /// </summary>
        private const int ResponseTimeout = 30;

        /// <summary>
        /// Upper bound in seconds on the wait for a runPurpleBox reply, whatever delay the box asks
        /// for.
        /// </summary>
        private const int MaxRunPurpleBoxTimeout = 120;

        /// <summary>
        /// Where the boss key the user chose is kept, so that a new agent gets it too.
        /// </summary>
        private const string ShortcutBossKeyStorageKey = "ShortcutBossKey";

        private readonly AppManager _appManager = AppManager.Default;
        private readonly ICorePropertyHandler _corePropertyHandler;
        private readonly IGameInfoManager _gameInfoManager;
        private readonly IGameUserCharacterHandler _gameUserCharacterHandler;
        private readonly Lazy<IAbTestService> _lazyAbTestService;
        private readonly Lazy<IGameUserContext> _lazyGameUserContext;
        private readonly Lazy<IPurpleTalkSender> _lazyPurpleTalkSender;
        private readonly PurpleBoxHandlerManager _purpleBoxHandlerManager;
        private readonly PurpleSdkHandlerManager _purpleSdkHandlerManager;
        private readonly IPurpleZoneAgentLogger _purpleZoneAgentLogger;
        /// <summary>
        /// Holds the agent process and its connection: StartAgentAsync, ExitAgentAsync and every
        /// Send go through it, and Dispose disposes it.
        /// </summary>
        private readonly PurpleZoneAgentManager _purpleZoneAgentManager;
        /// <summary>
        /// Set by StartAgentAsync from the signed-in user and reset to null by Cleanup;
        /// _mainUserGuid is the id the agent is started with.
        /// </summary>
        private MainUser _mainUser;
        private string _mainUserGuid;
        /// <summary>
        /// Loaded from file storage at start, and replaced only after the agent accepts a new key
        /// in SaveShortcutBossKeyAsync.
        /// </summary>
        private string _shortcutBossKey;
        private readonly IFileStorageService _fileStorageService;
        /// <summary>
        /// Makes a second Dispose do nothing.
        /// </summary>
        private bool _disposed;
        /// <summary>
        /// Handlers of Disconnected; OnDisconnected raises them and Dispose drops them.
        /// </summary>
        private EventHandler<EventArgs> _agentStateChanged;
        /// <summary>
        /// Handlers of UseInGameOverlayChanged; OnUseGameOverlay raises them with the new state,
        /// and only when the agent's state differs from the one stored.
        /// </summary>
        private EventHandler<bool> _agentConnectionChanged;
        /// <summary>
        /// The overlay state the agent last pushed, not the last one requested:
        /// SetUseInGameOverlayAsync leaves it alone and only OnUseGameOverlay writes it.
        /// </summary>
        private bool _useInGameOverlay;
        private bool _isOverlayBillingTarget;
        /// <summary>
        /// The requests waiting for each command's replies, in the order sent; the agent's replies
        /// name only the command.
        /// </summary>
        private readonly ConcurrentDictionary<string, ConcurrentQueue<TaskCompletionSource<object>>> _pendingRequests = new ConcurrentDictionary<string, ConcurrentQueue<TaskCompletionSource<object>>>();
        /// <summary>
        /// Running updates by the tag the agent returns with their pushes.
        /// </summary>
        private readonly ConcurrentDictionary<string, UpdateStartRequestParameter> _updates = new ConcurrentDictionary<string, UpdateStartRequestParameter>();
        /// <summary>
        /// The agent's instance of each added account, by game id and user guid; the main account
        /// plays in the default instance "".
        /// </summary>
        private readonly ConcurrentDictionary<string, string> _instanceNames = new ConcurrentDictionary<string, string>();

        public PurpleZoneAgentService(ICorePropertyHandler corePropertyHandler, IGameInfoManager gameInfoManager, IGameUserCharacterHandler gameUserCharacterHandler,
                                      Lazy<IAbTestService> lazyAbTestService, Lazy<IGameUserContext> lazyGameUserContext, Lazy<IPurpleTalkSender> lazyPurpleTalkSender,
                                      PurpleBoxHandlerManager purpleBoxHandlerManager, PurpleSdkHandlerManager purpleSdkHandlerManager,
                                      IPurpleZoneAgentLogger purpleZoneAgentLogger, PurpleZoneAgentManager purpleZoneAgentManager, IFileStorageService fileStorageService)
            : base(purpleZoneAgentManager)
        {
            _corePropertyHandler = corePropertyHandler;
            _gameInfoManager = gameInfoManager;
            _gameUserCharacterHandler = gameUserCharacterHandler;
            _lazyAbTestService = lazyAbTestService;
            _lazyGameUserContext = lazyGameUserContext;
            _lazyPurpleTalkSender = lazyPurpleTalkSender;
            _purpleBoxHandlerManager = purpleBoxHandlerManager;
            _purpleSdkHandlerManager = purpleSdkHandlerManager;
            _purpleZoneAgentLogger = purpleZoneAgentLogger;
            _purpleZoneAgentManager = purpleZoneAgentManager;
            _fileStorageService = fileStorageService;
        }

        /// <summary>
        /// The same flag Send checks before each request.
        /// </summary>
        public bool IsConnected => _purpleZoneAgentManager.IsConnected;

        public bool UseInGameOverlay => _useInGameOverlay;

        /// <summary>
        /// The agent says so in its overlay reply: the overlay must be restored after billing.
        /// </summary>
        public bool IsOverlayBillingTarget => _isOverlayBillingTarget;

        public event EventHandler<bool> UseInGameOverlayChanged
        {
            add => _agentConnectionChanged += value;
            remove => _agentConnectionChanged -= value;
        }

        /// <summary>
        /// Raised after every waiting request has already been completed with null.
        /// </summary>
        public event EventHandler<EventArgs> Disconnected
        {
            add => _agentStateChanged += value;
            remove => _agentStateChanged -= value;
        }

        public async Task StartAgentAsync(MainUser mainUser)
        {
            // The user is stored before the agent starts, so it is set even when the start fails,
            // and it stays until Cleanup.
            _mainUser = mainUser;
            _mainUserGuid = mainUser.Info.UserId;
            _shortcutBossKey = _fileStorageService.Get(ShortcutBossKeyStorageKey);
            var version = typeof(AppManager).Assembly.GetName().Version.ToString();
            // Starting and connecting wait on the agent process, so they get a thread of their own.
            if (!await Task.Factory.StartNew(() => _purpleZoneAgentManager.Start(_mainUserGuid, version, string.Empty, mainUser.Info.Country, _corePropertyHandler.UserFlowSessionId),
                                             TaskCreationOptions.LongRunning))
                return;

            // A saved key is resent to the freshly started agent. Its reply is not checked, so a
            // refusal leaves the stored key as it was; nothing is sent when the start returned
            // false.
            if (!string.IsNullOrEmpty(_shortcutBossKey))
                await RequestAsync("shortcutBosskey", new ShortcutBosskey.Request(_shortcutBossKey));
        }

        /// <summary>
        /// Goes straight to the remote rather than through Send, so the logout is neither logged,
        /// queued nor awaited; stopping the manager is left to ExitAgentAsync.
        /// </summary>
        public Task StopAgentAsync()
        {
            _purpleZoneAgentManager.Remote.Request(new Logout.Request());
            _purpleZoneAgentManager.Remote.Close();
            return Task.CompletedTask;
        }

        /// <summary>
        /// Like the start, the manager's Stop runs on a thread of its own, and the returned task
        /// ends when Stop returns.
        /// </summary>
        public Task ExitAgentAsync() => Task.Factory.StartNew(_purpleZoneAgentManager.Stop, TaskCreationOptions.LongRunning);

        /// <summary>
        /// A reply other than an InstanceInfo, including null after an error, a timeout or no
        /// connection, gives false and records nothing. Otherwise the instance name is stored under
        /// the game and user, replacing any earlier one; for game "G1" and user "u1" the key is
        /// "G1/u1".
        /// </summary>
        public async Task<bool> AddAccountAsync(string userGuid, string gameId)
        {
            if (!(await RequestAsync("create", new CreateInstance.Request(gameId, userGuid)) is InstanceInfo instance))
                return false;

            _instanceNames[InstanceKey(gameId, userGuid)] = instance.Name;
            return true;
        }

        /// <summary>
        /// An account with no recorded instance gives false without asking the agent. The record is
        /// dropped only after the agent's non-null reply, so after a failed delete the account is
        /// still addressed by its instance.
        /// </summary>
        public async Task<bool> RemoveAccountAsync(string userGuid, string gameId)
        {
            if (!_instanceNames.TryGetValue(InstanceKey(gameId, userGuid), out var instanceName)
                || await RequestAsync("delete", new DeleteInstance.Request(gameId, instanceName)) == null)
                return false;

            _instanceNames.TryRemove(InstanceKey(gameId, userGuid), out _);
            return true;
        }

        /// <summary>
        /// Tells the agent which accounts each game has; the characters it answers with go onto the
        /// game users.
        /// </summary>
        public async Task SyncAccountAsync(IDictionary<string, List<string>> gameUserIds)
        {
            // The whole map is sent as one JSON string. A reply that is not a map from game id to
            // instances, such as null after a timeout, leaves everything as it was.
            if (!(await RequestAsync("syncAccounts", new SyncAccounts.Request(JsonConvert.SerializeObject(gameUserIds))) is Dictionary<string, List<InstanceInfo>> instances))
                return;

            foreach (var game in instances)
            foreach (var instance in game.Value)
            {
                // Each instance the agent names overwrites the record for its game and user guid;
                // records of accounts the reply leaves out are kept.
                _instanceNames[InstanceKey(game.Key, instance.NpGuid)] = instance.Name;
                // Every game user of that guid and game id, one per build, gets the instance as
                // its character.
                foreach (var gameUser in _lazyGameUserContext.Value.GetGameUsersByGameId(instance.NpGuid, game.Key))
                    _gameUserCharacterHandler.SetGameUserCharacter(gameUser, instance);
            }
        }

        /// <summary>
        /// Memory and file storage take the key only after the agent accepts it, so a refused key
        /// is never saved.
        /// </summary>
        public async Task<bool> SaveShortcutBossKeyAsync(string key)
        {
            if (await RequestAsync("shortcutBosskey", new ShortcutBosskey.Request(key)) == null)
                return false;

            _shortcutBossKey = key;
            _fileStorageService.Set(ShortcutBossKeyStorageKey, key);
            return true;
        }

        /// <summary>
        /// Without a user guid, or for a user with no recorded instance, the instance name is
        /// empty, which is the main account's default instance. TTS goes as "on" or "off", and the
        /// result is true when the agent replied with any non-null value.
        /// </summary>
        public async Task<bool> SendNotificationAsync(string gameCode, string message, bool useTts, string userGuid = null) =>
            await RequestAsync("notification", new PurpleAgentRemote.protocol.Notification.Request(gameCode, GetInstanceName(gameCode, userGuid), message, tts: useTts ? "on" : "off")) != null;

        /// <summary>
        /// The agent acknowledges common messages without a reply that reaches the launcher, so a
        /// message counts as accepted once it is sent.
        /// </summary>
        public Task<bool> SendPurpleBoxMessageAsync(string purpleBoxCode, PurpleBoxCommonMessage message) =>
            Task.FromResult(Send("common", new PurpleAgentRemote.protocol.Common.Request(PurpleBoxGameId, purpleBoxCode, JsonConvert.SerializeObject(message))));

        /// <summary>
        /// The box code is left empty and the destination id alone addresses the message; the
        /// result is false only when there is no connection.
        /// </summary>
        public Task<bool> SendPurpleSdkMessageAsync(string destId, string message, string instanceName, string appGroupCode) =>
            Task.FromResult(Send("common", new PurpleAgentRemote.protocol.Common.Request(destId, string.Empty, message, instance_name: instanceName, app_group_code: appGroupCode)));

        /// <summary>
        /// Resends the overlay state the agent last reported with restore set, leaving the state
        /// unchanged; the agent's push then refreshes IsOverlayBillingTarget.
        /// </summary>
        public Task SendOverlayBillingRestoreAsync() => SetUseInGameOverlayAsync(_useInGameOverlay, true);

        /// <summary>
        /// The agent does not answer close, so the game counts as closed once asked.
        /// </summary>
        public Task<bool> CloseOneGameAsync(string gameId, string userId) =>
            Task.FromResult(Send("close", new Close.Request(gameId, GetInstanceName(gameId, userId))));

        /// <summary>
        /// Only a boxed true counts: null from an error, timeout or lost connection, and any other
        /// value, give false.
        /// </summary>
        public async Task<bool> CheckRunGameAnyAsync() => await RequestAsync("checkRunGame", new CheckRunGame.Request()) is true;

        /// <summary>
        /// Without a user the agent is asked about the game in any instance. With a user it is
        /// asked about that user's instance, which is the default instance "" when the user has no
        /// record.
        /// </summary>
        public async Task<bool> CheckRunGameAsync(string gameId, string userGuid = null) =>
            userGuid == null
                ? await RequestAsync("checkRunGameId", new CheckRunGameId.Request(gameId)) is true
                : await RequestAsync("checkRunInstance", new CheckRunInstance.Request(gameId, GetInstanceName(gameId, userGuid))) is true;

        /// <summary>
        /// Forgets the signed-in user and fails what still waits for the agent.
        /// </summary>
        public void Cleanup()
        {
            _mainUser = null;
            _mainUserGuid = null;
            // With these cleared, pushes for earlier tags are ignored, and calls for earlier
            // accounts fall back to the default instance.
            _instanceNames.Clear();
            _updates.Clear();
            // Callers still waiting get null at once instead of waiting for their timeout.
            FailPendingRequests();
        }

        /// <summary>
        /// This reply is compared as the string "true", unlike the run checks, which look for a
        /// boxed true; a boolean or any other value gives false.
        /// </summary>
        public async Task<bool> CheckUpdatingAsync(UpdateRequestParameter parameter) =>
            await RequestAsync("checkUpdating", new CheckUpdating.Request(parameter.TargetDirectory)) is string result && result == "true";

        /// <summary>
        /// The update's pushes reach the parameter's handlers by its tag until it finishes, stops or
        /// fails.
        /// </summary>
        public async Task<ActionResult> StartUpdateAsync(UpdateStartRequestParameter parameter)
        {
            // Registered before sending, so progress pushes that arrive ahead of the reply already
            // find their handlers; a reused tag replaces the earlier update's handlers.
            _updates[parameter.Tag] = parameter;
            var result = await RequestAsync("startUpdate", new StartUpdate.Request(parameter.CompanyId, parameter.Address, parameter.GameId,
                                                                                  parameter.TargetDirectory, parameter.SelectedFolders, parameter.Tag));
            // A failed start unregisters the tag, so later pushes for it are ignored.
            if (result == null)
                _updates.TryRemove(parameter.Tag, out _);
            return new ActionResult(result != null);
        }

        /// <summary>
        /// Identifies the update by folder, not by tag; its handlers stay registered until the
        /// agent's stopped, finished or error push removes them.
        /// </summary>
        public async Task<ActionResult> StopUpdateAsync(UpdateRequestParameter parameter) =>
            new ActionResult(await RequestAsync("stopUpdate", new StopUpdate.Request(parameter.TargetDirectory)) != null);

        public async Task<ActionResult> RunPurpleBoxAsync(PurpleBoxParameter parameter)
        {
            // The wait grows with the box's delay but stays within the cap: a delay of 10 gives 40
            // seconds, and a delay of 100 gives min(130, 120) = 120.
            var code = await RequestAsync("runPurpleBox", new RunPurpleBox.Request(parameter.Token, parameter.PurpleBoxCode, parameter.ServiceNetwork, parameter.DeviceId,
                                                                                   parameter.Language, parameter.CountryCode, parameter.IsLogin, parameter.Show,
                                                                                   delay: parameter.Delay, message: parameter.Message),
                                          Math.Min(parameter.Delay + ResponseTimeout, MaxRunPurpleBoxTimeout));
            // An int reply is the agent's result code: 0 succeeds, and any other code fails and is
            // carried in the result. A non-int reply, such as null after a timeout, fails with no
            // code.
            return code is int value ? new ActionResult(value == 0, value) : new ActionResult(false);
        }

        /// <summary>
        /// The agent does not answer closeAllPurpleBox, so the boxes count as closed once asked.
        /// </summary>
        public Task<bool> ClosePurpleBoxAsync() =>
            Task.FromResult(Send("closeAllPurpleBox", new CloseAllPurpleBox.Request(_purpleZoneAgentManager.Remote.ServiceRegion)));

        public async Task<bool> CheckRunPurpleBoxAsync(string purpleBoxCode) =>
            await RequestAsync("checkRunPurpleBox", new CheckRunPurpleBox.Request(purpleBoxCode)) is true;

        /// <summary>
        /// No language is sent as an empty string.
        /// </summary>
        public async Task<bool> SendPurpleLanguageAsync(string language = null) =>
            await RequestAsync("setPurpleLanguage", new SetPurpleLanguage.Request(language ?? string.Empty)) != null;

        /// <summary>
        /// The flag goes as the text "true" or "false".
        /// </summary>
        public async Task<bool> SetControllerStateAsync(bool isEnableInputMapping) =>
            await RequestAsync("setPurpleControllerState", new SetPurpleControllerState.Request(isEnableInputMapping.ToString().ToLower())) != null;

        /// <summary>
        /// OnUseGameOverlay completes this request with true when the agent pushes its overlay
        /// state, so the wait ends on that push.
        /// </summary>
        public async Task<bool> SetUseInGameOverlayAsync(bool useInGameOverlay, bool restore) =>
            await RequestAsync("useGameOverlay", new UseGameOverlay.Request(useInGameOverlay, restore)) != null;

        public void Dispose()
        {
            if (_disposed)
                return;

            _disposed = true;
            // Handlers are dropped before the manager is disposed, so an event raised during or
            // after its disposal reaches none of them.
            _agentStateChanged = null;
            _agentConnectionChanged = null;
            _purpleZoneAgentManager.Dispose();
        }

        /// <summary>
        /// Every reply goes through Complete by its command; a reply that no request waits on is
        /// dropped.
        /// </summary>
        protected override void OnResponse(string command, object result) => Complete(command, result);

        protected override void OnError(BaseResponse.ErrorArgs error)
        {
            _purpleZoneAgentLogger.Error(error.Command, error.Reason);
            // The oldest waiting request of the failed command gets null, the same result a caller
            // sees on a timeout.
            Complete(error.Command, null);
        }

        /// <summary>
        /// A box module's message goes to the handler of its box code ("talk" when it names none);
        /// a game's goes to the SDK handlers.
        /// </summary>
        protected override void OnCommon(PurpleAgentRemote.protocol.Common.Response.CommonEventArgs message)
        {
            // Box messages are told apart from SDK messages by their source id alone.
            if (message.source_id_ == PurpleBoxGameId)
            {
                var handler = _purpleBoxHandlerManager.Get(message.purple_box_code_);
                if (handler == null)
                    _purpleZoneAgentLogger.Error("common", $"no handler for {message.purple_box_code_}");
                else
                    handler.ExecuteFunction(JsonConvert.DeserializeObject<PurpleBoxCommonResponseMessage>(message.message_));
                return;
            }

            // The SDK handling is not awaited; only a faulted task is logged, with the message of
            // its innermost exception.
            _purpleSdkHandlerManager.HandleAsync(message.source_id_, message.instance_name_, message.app_group_code_, message.message_)
                                    .ContinueWith(x => _purpleZoneAgentLogger.Error("common", x.Exception?.GetBaseException().Message), TaskContinuationOptions.OnlyOnFaulted);
        }

        protected override void OnUseGameOverlay(UseGameOverlay.Response.UseGameOverlayEventArgs overlay)
        {
            // The restore flag is taken as pushed on every push, even when the overlay state is
            // unchanged.
            _isOverlayBillingTarget = overlay.restore_;
            // The change is worked out before the stored state is overwritten, so the event fires
            // only on a real change. With false stored, a push of true raises it with true; a
            // second push of true raises nothing.
            var changed = _useInGameOverlay != overlay.state_;
            _useInGameOverlay = overlay.state_;
            if (changed)
                _agentConnectionChanged?.Invoke(this, _useInGameOverlay);
            // Ends the oldest waiting useGameOverlay request with true; a push that no request
            // waits on still changes the state.
            Complete("useGameOverlay", true);
        }

        protected override void OnDisconnected()
        {
            // Requests are failed first, so Disconnected handlers see no caller still waiting.
            FailPendingRequests();
            _agentStateChanged?.Invoke(this, EventArgs.Empty);
        }

        protected override void OnUpdateProgress(string serviceNetwork, string gameId, string targetDirectory, ulong updated, ulong total, string tag)
        {
            // Progress for an unknown tag is ignored, and a known update stays registered for its
            // next push.
            if (_updates.TryGetValue(tag, out var update))
                update.Progress?.Invoke(updated, total);
        }

        protected override void OnUpdateFinished(string gameId, string tag)
        {
            // Finished, stopped and error pushes remove the tag, so each of these handlers runs
            // once per update and later pushes for the tag are ignored.
            if (_updates.TryRemove(tag, out var update))
                update.Finished?.Invoke();
        }

        protected override void OnUpdateStopped(string gameId, string tag)
        {
            if (_updates.TryRemove(tag, out var update))
                update.Stopped?.Invoke();
        }

        protected override void OnUpdatePaused(string gameId, string tag)
        {
            // A pause keeps the update registered, so its later pushes still reach it.
            if (_updates.TryGetValue(tag, out var update))
                update.Paused?.Invoke();
        }

        protected override void OnUpdateError(string gameId, uint code, string message, string tag)
        {
            if (_updates.TryRemove(tag, out var update))
                update.Error?.Invoke(code, message);
        }

        /// <summary>
        /// Sends a request and waits for the reply to its command: the reply's value, or null on an
        /// error, a lost connection or no reply in time.
        /// </summary>
        private async Task<object> RequestAsync(string command, BaseRequest request, int timeoutSeconds = ResponseTimeout)
        {
            // Continuations run asynchronously, so completing the source from the agent's callback
            // does not run the waiting caller's code on that thread.
            var pending = new TaskCompletionSource<object>(TaskCreationOptions.RunContinuationsAsynchronously);
            // Queued before sending, so a reply that comes right after the send already finds its
            // request.
            _pendingRequests.GetOrAdd(command, _ => new ConcurrentQueue<TaskCompletionSource<object>>()).Enqueue(pending);
            // Without a connection the request ends with null at once. Like a timed-out request,
            // it stays in the queue until Complete or FailPendingRequests dequeues it and skips
            // it, because it is already done.
            if (!Send(command, request))
                pending.TrySetResult(null);
            else if (await Task.WhenAny(pending.Task, Task.Delay(TimeSpan.FromSeconds(timeoutSeconds))) != pending.Task && pending.TrySetResult(null))
                _purpleZoneAgentLogger.Error(command, "no reply");

            // Holds the reply, or null from whichever path ended the request first.
            return await pending.Task;
        }

        private bool Send(string command, BaseRequest request)
        {
            // With no connection nothing is logged or sent, and callers treat false as a failure.
            if (!_purpleZoneAgentManager.IsConnected)
                return false;

            _purpleZoneAgentLogger.Request(command);
            _purpleZoneAgentManager.Remote.Request(request);
            return true;
        }

        /// <summary>
        /// The reply goes to the oldest request of its command still waiting.
        /// </summary>
        private void Complete(string command, object result)
        {
            // An error push without a command, or a command nothing was ever queued for, is
            // dropped.
            if (command == null || !_pendingRequests.TryGetValue(command, out var queue))
                return;

            // Entries already ended by a timeout or a failed send are dequeued and skipped until
            // one takes the result; an empty queue drops it.
            while (queue.TryDequeue(out var pending))
                if (pending.TrySetResult(result))
                    return;
        }

        private void FailPendingRequests()
        {
            // Empties every command's queue; entries already ended are dequeued and ignored.
            foreach (var queue in _pendingRequests.Values)
                while (queue.TryDequeue(out var pending))
                    pending.TrySetResult(null);
        }

        /// <summary>
        /// A null guid or an unrecorded account gives the default instance "".
        /// </summary>
        private string GetInstanceName(string gameId, string userGuid) =>
            userGuid != null && _instanceNames.TryGetValue(InstanceKey(gameId, userGuid), out var instanceName) ? instanceName : string.Empty;

        /// <summary>
        /// Game "G1" and user "u1" give "G1/u1".
        /// </summary>
        private static string InstanceKey(string gameId, string userGuid) => gameId + "/" + userGuid;
    }
}
