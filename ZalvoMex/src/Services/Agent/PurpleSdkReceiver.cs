/*
 * Answers a game's store exchange token request through the agent. It takes the signed-in main
 * user, asks that user for a token for the client id in the payload, and sends back a payload of
 * the same type holding the token, a success flag and, on failure, a message that is also logged.
 */
using Formula.Services.Log.Handlers;
using Newtonsoft.Json;
using ZalvoMex.Services.Sdk;
using System;
using System.Threading.Tasks;
using static Formula.Core.Extensions.TaskExtensions;

namespace ZalvoMex.Services.Agent
{
    /// <summary>
    /// 퍼플 SDK 수신자
    /// </summary>
    public class PurpleSdkReceiver : IPurpleSdkReceiver
    {
        /// <summary>
        /// Resolved at first use.
        /// </summary>
        private readonly Lazy<IPurpleZoneAgentService> _purpleZoneAgentService;

        private readonly Lazy<ILogHandler> _logHandler;

        public PurpleSdkReceiver(Lazy<IPurpleZoneAgentService> purpleZoneAgentService, Lazy<ILogHandler> logHandler)
        {
            _purpleZoneAgentService = purpleZoneAgentService;
            _logHandler = logHandler;
        }

        /// <summary>
        /// Answers the game with a token for the client id it asked for, issued through the
        /// signed-in user's session, or with the failure.
        /// </summary>
        public async Task RequestStoreExchangeTokenAsync(string instanceName, string appGroupCode, string sourceId,
            SdkCommonPayload<RequestStoreExchangeTokenPayload> payload)
        {
            var mainUser = UserContext.MainUser;
            var token = mainUser == null ? string.Empty : await mainUser.GetStoreExchangeTokenAsync(payload.Data.ClientId);
            // Success means a non-empty token, so an empty token from a signed-in user fails the
            // same way as having no user.
            var response = new ResponseStoreExchangeTokenPayload { Token = token, IsSuccess = !string.IsNullOrEmpty(token) };
            if (!response.IsSuccess)
            {
                response.Message = mainUser == null ? "not signed in" : "no token";
                _logHandler.Value.WriteError($"[PurpleSdkReceiver] store token for {payload.Data.ClientId}: {response.Message}");
            }

            // The reply keeps the request's payload type and goes back to the sourceId, with the
            // same instance name and app group code the request came with.
            await _purpleZoneAgentService.Value.SendPurpleSdkMessageAsync(sourceId, JsonConvert.SerializeObject(
                new SdkCommonPayload<ResponseStoreExchangeTokenPayload>(payload.Type, response)), instanceName, appGroupCode);
        }
    }
}
