/*
 * Dispatches messages from the chat module, by their function name, to the matching method of the
 * chat receiver, passing the message's argument through unchanged as text.
 */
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
        private readonly Lazy<IPurpleTalkReceiver> _lazyPurpleTalkReceiver;

        public PurpleTalkHandler(Lazy<IPurpleTalkReceiver> lazyPurpleTalkReceiver)
        {
            _lazyPurpleTalkReceiver = lazyPurpleTalkReceiver;
        }

        /// <summary>
        /// The chat module names one of its receiver's functions.
        /// </summary>
        public void ExecuteFunction(Formula.Agents.Models.PurpleBoxCommonResponseMessage purpleBoxCommonMessage)
        {
            // The receiver is created lazily. Value is read before the switch, so the first
            // message creates it even when its function name is unknown.
            var receiver = _lazyPurpleTalkReceiver.Value;
            // Names are matched exactly against the receiver's method names through nameof. Any
            // other function name is ignored without logging.
            switch (purpleBoxCommonMessage.Function)
            {
                case nameof(IPurpleTalkReceiver.SetChattingAlarmCount):
                    receiver.SetChattingAlarmCount(purpleBoxCommonMessage.Arg);
                    break;
                case nameof(IPurpleTalkReceiver.GetToken):
                    receiver.GetToken(purpleBoxCommonMessage.Arg);
                    break;
                case nameof(IPurpleTalkReceiver.GoTo):
                    receiver.GoTo(purpleBoxCommonMessage.Arg);
                    break;
            }
        }
    }
}
