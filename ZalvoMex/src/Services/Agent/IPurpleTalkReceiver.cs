/*
 * Functions the chat module can call by name. PurpleTalkHandler matches each incoming message's
 * function against these method names through nameof and passes the argument through as text.
 */
using Formula.Services.Log.Handlers;
using ZalvoMex.Services.Menu;
using ZalvoMex.Services.WebService;

namespace ZalvoMex.Services.Agent
{
    /// <summary>
    /// 퍼플톡 수신 인터페이스
    /// </summary>
    public interface IPurpleTalkReceiver
    {
        void SetChattingAlarmCount(string count);

        void GetToken(string arg);

        void GoTo(string url);
    }
}
