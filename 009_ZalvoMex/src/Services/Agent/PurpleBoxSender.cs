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
    }
}
