using ZalvoMex.Managers;
using ZalvoMex.Services.Agent;

namespace Formula.Agents.PurpleBox
{
    /// <summary>
    /// The handler of each box module's messages, by its box code ("talk" for the chat module).
    /// It lives in 009 because its handlers do.
    /// </summary>
    public class PurpleBoxHandlerManager : Manager<IPurpleBoxHandler>
    {
    }
}
