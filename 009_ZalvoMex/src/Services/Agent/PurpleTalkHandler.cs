using System;
using Formula.Services.Log.Handlers;

namespace ZalvoMex.Services.Agent
{
    /// <summary>
    /// PurpleTalkHandler의 약어
    /// Redirects로 넘어오는 수신메시지에 대한 function 처리등을 담당
    /// </summary>
    public class PurpleTalkHandler : IPurpleBoxHandler
    {
        /// <summary>
        /// Resolved at first use.
        /// </summary>
        private readonly Lazy<IPurpleTalkReceiver> _lazyPurpleTalkReceiver;
    }
}
