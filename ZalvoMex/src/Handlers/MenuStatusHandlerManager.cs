using ZalvoMex.Managers;

namespace ZalvoMex.Handlers
{
    /// <summary>
    /// The status handler of each menu, by menu id.
    /// </summary>
    public class MenuStatusHandlerManager : Manager<IMenuStatusHandler>
    {
    }
}
