using Formula.Agents.Models;

namespace ZalvoMex.Services.Agent
{
    /// <summary>
    /// 퍼플 박스 보냄
    /// </summary>
    public class PurpleBoxSender : IPurpleBoxSender
    {
        private readonly IPurpleZoneAgentService _purpleZoneAgentService;

        /// <summary>
        /// Code of the box module that messages are sent to.
        /// </summary>
        private readonly string _purpleBoxCode;

        public PurpleBoxSender(IPurpleZoneAgentService purpleZoneAgentService, string purpleBoxCode)
        {
            _purpleZoneAgentService = purpleZoneAgentService;
            _purpleBoxCode = purpleBoxCode;
        }

        /// <summary>
        /// The module's functions are named by the launcher, as the module names the receiver's.
        /// </summary>
        public void SendToken(string token) => Send(new PurpleBoxCommonMessage { Function = "SetToken", Arg = token });

        protected void Send(PurpleBoxCommonMessage message) => _purpleZoneAgentService.SendPurpleBoxMessageAsync(_purpleBoxCode, message);
    }
}
