/*
 * Handles the SDK's store exchange token requests. Each message is logged with its source and
 * instance, read from JSON into a common payload of the token request, and handed to the SDK
 * receiver with the instance name, app group code and source id. The returned task is the
 * receiver's own, so the caller sees its completion and its faults.
 */
using Formula.Agents.PurpleOn;
using Formula.Data.Game;
using Formula.InjectionServices.Loggers;
using Formula.Services.Log.Handlers;
using Formula.Services.Platform;
using Formula.Services.Platform.Services;
using Formula.Updaters.Data;
using ZalvoMex.Events;
using ZalvoMex.Extensions;
using ZalvoMex.Handlers;
using ZalvoMex.Models;
using ZalvoMex.PolicyValidator;
using ZalvoMex.Services.Dialog;
using ZalvoMex.Services.Game;
using ZalvoMex.Services.GameJobs;
using ZalvoMex.Services.Install;
using ZalvoMex.Services.Logging;
using ZalvoMex.Services.Modules;
using ZalvoMex.Services.Script;
using ZalvoMex.Services.SignIn;
using ZalvoMex.Services.UpdateCenter;
using ZalvoMex.Services.UpdateSystem;
using System;
using System.Threading.Tasks;
using Newtonsoft.Json;
using ZalvoMex.Services.Sdk;
using System.Reactive.Disposables;
using System.Reactive.Linq;

/// <summary>
/// 스토어 SDK API를 처리하는 클래스입니다.
/// </summary>
namespace ZalvoMex.Services.Agent
{
    /// <summary>
    /// Both dependencies are Lazy and are resolved on the first message.
    /// </summary>
    public class StoreSdkHandler : IPurpleSdkHandler
    {
        private readonly Lazy<IPurpleSdkReceiver> _lazyPurpleSdkReceiver;
        private readonly Lazy<ILogHandler> _logHandler;

        public StoreSdkHandler(Lazy<IPurpleSdkReceiver> lazyPurpleSdkReceiver, Lazy<ILogHandler> logHandler)
        {
            _lazyPurpleSdkReceiver = lazyPurpleSdkReceiver;
            _logHandler = logHandler;
        }

        /// <summary>
        /// The SDK message type of a store token request.
        /// </summary>
        public string Type => "requestStoreExchangeToken";

        public Task HandleAsync(string sourceId, string instanceName, string appGroupCode, string message)
        {
            _logHandler.Value.Debug($"[StoreSdkHandler] {Type} from {sourceId} ({instanceName}, {appGroupCode})");
            // The message is parsed before the receiver is called, and the method is not async, so
            // JSON that fails to parse throws from HandleAsync itself rather than faulting the
            // returned task.
            return _lazyPurpleSdkReceiver.Value.RequestStoreExchangeTokenAsync(instanceName, appGroupCode, sourceId,
                JsonConvert.DeserializeObject<SdkCommonPayload<RequestStoreExchangeTokenPayload>>(message));
        }
    }
}
