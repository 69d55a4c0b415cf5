/*
 * Maps the PurpleOn-category log keys to handlers that copy PurpleOnPayload fields into positional
 * log slots through the inherited SetLogisLogData. The constructor registers twelve key–handler
 * pairs under LogisDefinitionCategory.PurpleOn. Seven keys share one layout built by
 * SetPurpleOnDefaultData: the start, game-control, game start and close request and response, and
 * file-check keys. The proxy and multi-account keys each build their own layout. Every field is
 * read with null-conditional access, so a null payload yields null in each slot passed, and the
 * context argument is never used.
 */
using System;
using Formula.Services.Log.Models.Logis;
using Formula.Services.Log.Models.Logis.Payloads;
using Formula.Core.Extensions;
using Formula.Infrastructure.Logis.Models.Bases;

namespace Formula.Infrastructure.Logis.Mappings.Definitions
{
    public class PurpleOnDefinition
        : LogisCategoryDefinitionBase<PurpleOnPayload>
    {
        public PurpleOnDefinition()
            : base(LogisDefinitionCategory.PurpleOn)
        {
            Register(LogisLogKeys.PurpleOnStart, PurpleOnStart);
            Register(LogisLogKeys.PurpleOnGameControlRequestReceived, PurpleOnGameControlRequestReceived);
            Register(LogisLogKeys.PurpleOnGameStartRequest, PurpleOnGameStartRequest);
            Register(LogisLogKeys.PurpleOnGameStartResponse, PurpleOnGameStartResponse);
            Register(LogisLogKeys.PurpleOnGameCloseRequest, PurpleOnGameCloseRequest);
            Register(LogisLogKeys.PurpleOnGameCloseResponse, PurpleOnGameCloseResponse);
            Register(LogisLogKeys.PurpleOnFileCheckRequest, PurpleOnFileCheckRequest);
            Register(LogisLogKeys.TryPurpleOnProxyConnect, TryPurpleOnProxyConnect);
            Register(LogisLogKeys.PurpleOnProxyConnectFailed, PurpleOnProxyConnectFailed);
            Register(LogisLogKeys.StartCreateMultiAccounts, StartCreateMultiAccounts);
            Register(LogisLogKeys.CreateMultiAccountsSuccess, CreateMultiAccountsSuccess);
            Register(LogisLogKeys.CreateMultiAccountsFailed, CreateMultiAccountsFailed);
        }

        private void StartCreateMultiAccounts(PurpleOnPayload payload, LogisLogBase log, LogisContext context)
        {
            // IsProxyConnected has no null check of its own, so it is null only when the payload
            // is. All three multi-account keys write it to position two.
            var isProxyConnected = payload?.IsProxyConnected.ToInt().ToLong();

            SetLogisLogData(ref log,
                null, isProxyConnected);
        }

        private void CreateMultiAccountsSuccess(PurpleOnPayload payload, LogisLogBase log, LogisContext context)
        {
            var isProxyConnected = payload?.IsProxyConnected.ToInt().ToLong();
            // MultiAccountGameCount has its own ?., so a missing count stays null instead of
            // reaching ToLong. It fills position four, and position three stays null.
            var multiAccountGameCount = payload?.MultiAccountGameCount?.ToLong();

            SetLogisLogData(ref log,
                null, isProxyConnected, null, multiAccountGameCount);
        }

        private void CreateMultiAccountsFailed(PurpleOnPayload payload, LogisLogBase log, LogisContext context)
        {
            var assembly = payload?.Assembly;
            var method = payload?.Method;
            var outerMessage = payload?.OuterMessage;
            var innerMessage = payload?.InnerExceptionMessage;

            long? isProxyConnected = payload?.IsProxyConnected.ToInt().ToLong();
            var type = payload?.Type;
            var innerType = payload?.InnerExceptionType;
            var enabledGameIds = payload?.EnabledGameIdList;
            var supportsGamePods = payload?.SupportsGamePods;


            // Type and InnerExceptionType fill positions five and six, and the outer and inner
            // messages fill fourteen and fifteen, the same slots PurpleOnProxyConnectFailed uses,
            // so both failure keys read alike there. Position twelve holds Assembly here, whereas
            // the shared PurpleOn layout puts GameId in that slot.
            SetLogisLogData(ref log,
                null, isProxyConnected, null, null,
                type, innerType, enabledGameIds, supportsGamePods, null, null, 
                null, assembly, method, outerMessage, innerMessage);
        }

        private void PurpleOnProxyConnectFailed(PurpleOnPayload payload, LogisLogBase log, LogisContext context)
        {
            var outerMessage = payload?.OuterMessage;
            var innerMessage = payload?.InnerExceptionMessage;
            var type = payload?.Type;
            var innerType = payload?.InnerExceptionType;

            SetLogisLogData(ref log,
                null, null, null, null,
                type, innerType, null, null, null, null, 
                null, null, null, outerMessage, innerMessage);
        }

        private void TryPurpleOnProxyConnect(PurpleOnPayload payload, LogisLogBase log, LogisContext context)
        {
            // ProxyPort is null-checked before ToLong and goes into position one, and
            // ProxyStartInfo goes into position seven.
            var proxyPort = payload?.ProxyPort?.ToLong();
            var proxyStartInfo = payload?.ProxyStartInfo;

            SetLogisLogData(ref log,
                proxyPort, null, null, null,
                null, null, proxyStartInfo);
        }

       
        /// <summary>
        /// The seven handlers below differ only by key, so any change to SetPurpleOnDefaultData
        /// changes the slots for all of them at once.
        /// </summary>
        private void PurpleOnStart(PurpleOnPayload payload, LogisLogBase log, LogisContext context)
        {
            SetPurpleOnDefaultData(payload, ref log);
        }

        private void PurpleOnGameControlRequestReceived(PurpleOnPayload payload, LogisLogBase log, LogisContext context)
        {
            SetPurpleOnDefaultData(payload, ref log);
        }

        private void PurpleOnGameStartRequest(PurpleOnPayload payload, LogisLogBase log, LogisContext context)
        {
            SetPurpleOnDefaultData(payload, ref log);
        }

        private void PurpleOnGameStartResponse(PurpleOnPayload payload, LogisLogBase log, LogisContext context)
        {
            SetPurpleOnDefaultData(payload, ref log);
        }

        private void PurpleOnGameCloseRequest(PurpleOnPayload payload, LogisLogBase log, LogisContext context)
        {
            SetPurpleOnDefaultData(payload, ref log);
        }

        private void PurpleOnGameCloseResponse(PurpleOnPayload payload, LogisLogBase log, LogisContext context)
        {
            SetPurpleOnDefaultData(payload, ref log);
        }

        private void PurpleOnFileCheckRequest(PurpleOnPayload payload, LogisLogBase log, LogisContext context)
        {
            SetPurpleOnDefaultData(payload, ref log);
        }

        /// <summary>
        /// Takes log by ref only so that it can forward it by ref to SetLogisLogData.
        /// </summary>
        private void SetPurpleOnDefaultData(PurpleOnPayload payload, ref LogisLogBase log)
        {
            var gameId = payload?.GameId;
            var messageId = payload?.MessageId?.ToLong();
            var controlType = payload?.ControlType?.ToLong();
            var purpleOnResult = payload?.PurpleOnResult;
            var currentVersion = payload?.CurrentVersion;
            var userId = payload?.UserId;

            // MessageId fills position one and ControlType position three, each behind its own ?.
            // so a missing value stays null. PurpleOnResult, CurrentVersion and UserId fill
            // positions five to seven, and GameId fills position twelve.
            SetLogisLogData(ref log,
                messageId, null, controlType, null,
                purpleOnResult, currentVersion, userId, null, null, null,
                null, gameId);
        }
    }
}
