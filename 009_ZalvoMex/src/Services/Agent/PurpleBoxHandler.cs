using Formula.Agents.Models;
using System;

namespace ZalvoMex.Services.Agent
{
    /// <summary>
    /// PurpleBoxHandler의 약어.
    /// Redirects로 넘어오는 수신메시지에 대한 function 처리등을 담당한다.
    ///
    /// </summary>
    /// <remarks>
    /// PurpleBoxHandler.
    /// </remarks>
    public class PurpleBoxHandler : IPurpleBoxHandler
    {
        /// <summary>
        /// Resolved at first use.
        /// </summary>
        private Lazy<IPurpleBoxReceiver> _lazyPurpleBoxReceiver;
    }
}
