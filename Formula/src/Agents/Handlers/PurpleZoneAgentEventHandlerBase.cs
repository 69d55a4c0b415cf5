using Formula.Agents.Managers;
using PurpleAgentRemote;
using PurpleAgentRemote.protocol;

namespace Formula.Agents.Handlers
{
    /// <summary>
    /// Receives what the agent sends over the manager's Remote: each typed reply by its command,
    /// errors, the common messages of the modules and games, the pushes of an update, and the loss
    /// of the connection.
    /// </summary>
    public abstract class PurpleZoneAgentEventHandlerBase
    {
        protected PurpleZoneAgentEventHandlerBase(PurpleZoneAgentManager purpleZoneAgentManager)
        {
            var remote = purpleZoneAgentManager.Remote;
            remote.OnErrorResponse += OnError;
            remote.OnCommonResponse += OnCommon;
            remote.OnWebSocketClose += OnDisconnected;
            remote.OnCreateResponse += e => OnResponse("create", e.instanceInfo_);
            remote.OnDeleteResponse += e => OnResponse("delete", true);
            remote.OnSyncAccountsResponse += e => OnResponse("syncAccounts", e.instanceInfos_);
            remote.OnCheckRunGameResponse += e => OnResponse("checkRunGame", e.result_);
            remote.OnCheckRunGameIdResponse += e => OnResponse("checkRunGameId", e.result_);
            remote.OnCheckRunInstanceResponse += e => OnResponse("checkRunInstance", e.result_);
            remote.OnShortcutBosskeyResponse += e => OnResponse("shortcutBosskey", true);
            remote.OnNotificationResponse += e => OnResponse("notification", true);
            remote.OnCheckUpdatingResponse += e => OnResponse("checkUpdating", e.instanceInfo_.Return);
            remote.OnStartUpdateResponse += e => OnResponse("startUpdate", e.instanceInfo_.Return);
            remote.OnStopUpdateResponse += e => OnResponse("stopUpdate", true);
            remote.OnRunPurpleBoxResponse += e => OnResponse("runPurpleBox", e.code_);
            remote.OnCheckRunPurpleBoxResponse += e => OnResponse("checkRunPurpleBox", e.result_);
            remote.OnSetPurpleLanguageResponse += e => OnResponse("setPurpleLanguage", true);
            remote.OnSetPurpleControllerStateResponse += e => OnResponse("setPurpleControllerState", true);
            remote.OnUseGameOverlayResponse += OnUseGameOverlay;
            remote.SetUpdateHandlers(OnUpdateError, OnUpdateStopped, OnUpdateFinished, OnUpdatePaused, OnUpdateProgress);
        }

        /// <summary>
        /// A typed reply, with the value the caller waits for.
        /// </summary>
        protected abstract void OnResponse(string command, object result);

        protected abstract void OnError(BaseResponse.ErrorArgs error);

        protected abstract void OnCommon(Common.Response.CommonEventArgs message);

        protected abstract void OnUseGameOverlay(UseGameOverlay.Response.UseGameOverlayEventArgs overlay);

        protected abstract void OnDisconnected();

        protected abstract void OnUpdateProgress(string serviceNetwork, string gameId, string targetDirectory, ulong updated, ulong total, string tag);

        protected abstract void OnUpdateFinished(string gameId, string tag);

        protected abstract void OnUpdateStopped(string gameId, string tag);

        protected abstract void OnUpdatePaused(string gameId, string tag);

        protected abstract void OnUpdateError(string gameId, uint code, string message, string tag);
    }
}
