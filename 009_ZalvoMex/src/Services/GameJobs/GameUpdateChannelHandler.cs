using Formula.Data.Game;
using Formula.States.Channels;
using ZalvoMex.Data.Game;
using ZalvoMex.Services.UpdateCenter;

namespace ZalvoMex.Services.GameJobs
{
    /// <summary>
    /// Routes update jobs using the update center context.
    /// </summary>
    public class GameUpdateChannelHandler : StateJobChannelHandlerBase
    {
        private readonly IUpdateCenterContextSupplier _updateCenterContextSupplier;
    }
}
