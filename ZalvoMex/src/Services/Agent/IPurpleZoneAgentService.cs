/*
 * Contract for the launcher's link to its agent, covering account and game bookkeeping,
 * notifications, update control, running and messaging the box, and overlay settings. UserContext
 * starts the agent when a main user signs in. At sign-out it stops the agent and then calls
 * Cleanup. The box services send their messages through SendPurpleBoxMessageAsync, addressed by
 * box code, and PurpleBoxService starts the box with RunPurpleBoxAsync.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Formula.Agents.Models;
using ZalvoMex.Services.SignIn;

namespace ZalvoMex.Services.Agent
{
    /// <summary>
    /// 퍼플존 에이전트 서비스 인터페이스
    /// </summary>
    public interface IPurpleZoneAgentService
    {
        bool IsConnected { get; }

        bool UseInGameOverlay { get; }

        bool IsOverlayBillingTarget { get; }

        event EventHandler<bool> UseInGameOverlayChanged;

        event EventHandler<EventArgs> Disconnected;

        Task<bool> AddAccountAsync(string userGuid, string gameId);

        Task<bool> RemoveAccountAsync(string userGuid, string gameId);

        Task<bool> SaveShortcutBossKeyAsync(string key);

        Task<bool> SendNotificationAsync(string gameCode, string message, bool useTts, string userGuid = null);

        /// <summary>
        /// The code names the receiving module: the box sender passes its own configured code, and
        /// PurpleBoxService passes the chat module's code for setting and GoTo messages.
        /// </summary>
        Task<bool> SendPurpleBoxMessageAsync(string purpleBoxCode, PurpleBoxCommonMessage message);

        Task<bool> SendPurpleSdkMessageAsync(string destId, string message, string instanceName, string appGroupCode);

        Task StartAgentAsync(MainUser mainUser);

        Task SyncAccountAsync(IDictionary<string, List<string>> gameUserIds);

        Task SendOverlayBillingRestoreAsync();

        Task StopAgentAsync();

        Task ExitAgentAsync();

        Task<bool> CloseOneGameAsync(string gameId, string userId);

        Task<bool> CheckRunGameAnyAsync();

        Task<bool> CheckRunGameAsync(string gameId, string userGuid = null);

        void Cleanup();

        Task<bool> CheckUpdatingAsync(UpdateRequestParameter parameter);

        Task<ActionResult> StartUpdateAsync(UpdateStartRequestParameter parameter);

        Task<ActionResult> StopUpdateAsync(UpdateRequestParameter parameter);

        /// <summary>
        /// A result that is not IsSuccess makes PurpleBoxService try again with a longer Delay, for
        /// up to three attempts.
        /// </summary>
        Task<ActionResult> RunPurpleBoxAsync(PurpleBoxParameter parameter);

        Task<bool> ClosePurpleBoxAsync();

        Task<bool> CheckRunPurpleBoxAsync(string purpleBoxCode);

        Task<bool> SendPurpleLanguageAsync(string language = null);

        Task<bool> SetControllerStateAsync(bool isEnableInputMapping);

        Task<bool> SetUseInGameOverlayAsync(bool useInGameOverlay, bool restore);
    }
}
