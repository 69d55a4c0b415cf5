using Formula.Agents.Models;
using Formula.Core.Extensions;
using Formula.Services.Log.Handlers;
using Microsoft.Win32;
using ZalvoMex.Models;
using ZalvoMex.Services.Modules;
using PrintDialog = System.Windows.Controls.PrintDialog;

namespace ZalvoMex.Services.Agent
{
    /// <summary>
    /// 퍼플박스 수신 인터페이스
    /// </summary>
    /// <remarks>
    /// 에이전트에서 토큰을 요청 및 으로부터 받음
    /// </remarks>
    public interface IPurpleBoxReceiver
    {
        /// <summary>
        /// Handles a token request that comes from the agent.
        /// </summary>
        void GetToken(string arg);
    }
}
