using Formula.Agents.Models;

namespace ZalvoMex.Services.Agent
{
    /// <summary>
    /// 퍼플박스 수신메시지 처리 인터페이스
    /// </summary>
    public interface IPurpleBoxHandler
    {
        /// <summary>
        /// Runs the function named in a message received from the agent.
        /// </summary>
        void ExecuteFunction(PurpleBoxCommonResponseMessage purpleBoxCommonMessage);
    }
}
