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

        public PurpleBoxHandler(Lazy<IPurpleBoxReceiver> lazyPurpleBoxReceiver)
        {
            _lazyPurpleBoxReceiver = lazyPurpleBoxReceiver;
        }

        /// <summary>
        /// The box asks only for its token.
        /// </summary>
        public void ExecuteFunction(PurpleBoxCommonResponseMessage purpleBoxCommonMessage)
        {
            if (purpleBoxCommonMessage.Function == nameof(IPurpleBoxReceiver.GetToken))
                _lazyPurpleBoxReceiver.Value.GetToken(purpleBoxCommonMessage.Arg);
        }
    }
}
