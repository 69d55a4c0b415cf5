using Formula.Services.Log.Handlers;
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
    }
}
