/*
 * Builds the JSON answers the companion gets for its game requests and sends each through the
 * proxy manager under the message id for its kind of answer. Every request answer has the same
 * shape, made by Send: the request's id, its type, its app id, the game id looked up from the app
 * id, and the code as its enum name. The game id is null when the app is unknown.
 */
using Formula.Agents.PurpleOn;
using System;
using ZalvoMex.Services.GameJobs;
using Formula.Agents.PurpleOn.Models;
using ZalvoMex.Managers;
using ZalvoMex.Properties;
using Newtonsoft.Json.Linq;

namespace ZalvoMex.Services.PurpleOn
{
    /// <summary>
    /// Sends responses through the proxy manager; game details come from the game info manager.
    /// </summary>
    public class PurpleOnResponseSender : IPurpleOnResponseSender
    {
        #region Private fields
        private readonly Lazy<IPurpleOnProxyManager> _purpleOnProxyManager;
        private readonly Lazy<IGameInfoManager> _gameInfoManager;

        #endregion

        public PurpleOnResponseSender(Lazy<IPurpleOnProxyManager> purpleOnProxyManager, Lazy<IGameInfoManager> gameInfoManager)
        {
            _purpleOnProxyManager = purpleOnProxyManager;
            _gameInfoManager = gameInfoManager;
        }

        public void SendGameResponse(GameControlRequest request, GameStateResult stateResult, PurpleOnResponseCode code) =>
            Send(PurpleOnMessageId.GameResponse, request, code);

        /// <summary>
        /// The code is derived: Success when a state result is given, Fail when it is null.
        /// </summary>
        public void SendGameUpdateResponse(GameControlRequest request, GameStateResult stateResult) =>
            Send(PurpleOnMessageId.GameUpdateResponse, request, stateResult == null ? PurpleOnResponseCode.Fail : PurpleOnResponseCode.Success);

        public void SendUpdateCheckResponse(GameControlRequest request, GameStateResult stateResult) =>
            Send(PurpleOnMessageId.UpdateCheckResponse, request, stateResult == null ? PurpleOnResponseCode.Fail : PurpleOnResponseCode.Success);

        /// <summary>
        /// Carries the caller's code unchanged, for example AlreadyWorking for a duplicate request.
        /// </summary>
        public void SendGameControlResponse(GameControlRequest request, PurpleOnResponseCode reason) =>
            Send(PurpleOnMessageId.GameControlResponse, request, reason);

        /// <summary>
        /// Sends the result object as it is given, without the request fields that Send adds.
        /// </summary>
        public void SendControlResponse<T>(T result) => _purpleOnProxyManager.Value.Send(PurpleOnMessageId.ControlResponse, result);

        /// <summary>
        /// The answer names the request, its game and the code.
        /// </summary>
        private void Send(PurpleOnMessageId id, GameControlRequest request, PurpleOnResponseCode code) =>
            _purpleOnProxyManager.Value.Send(id, new JObject
            {
                ["requestId"] = request.RequestId,
                ["type"] = request.Type.ToString(),
                ["appId"] = request.AppId,
                ["gameId"] = _gameInfoManager.Value?.GetGameInfoByAppId(request.AppId)?.GameId,
                ["code"] = code.ToString()
            });
    }
}
