using System.Collections.Generic;
using System.Linq;
using Formula.Data.Game;
using Formula.States.Channels;
using ZalvoMex.Services.UpdateCenter;

namespace ZalvoMex.Services.GameJobs
{
    /// <summary>
    /// Routes update jobs using the update center context.
    /// </summary>
    public class GameUpdateChannelHandler : StateJobChannelHandlerBase
    {
        private readonly IUpdateCenterContextSupplier _updateCenterContextSupplier;

        public GameUpdateChannelHandler(IUpdateCenterContextSupplier updateCenterContextSupplier)
        {
            _updateCenterContextSupplier = updateCenterContextSupplier;
        }

        /// <summary>
        /// The queued build that comes first in the update center's order runs next; one the update
        /// center does not list waits behind those it does.
        /// </summary>
        public override object SelectNext(IReadOnlyList<object> queuedKeys)
        {
            return _updateCenterContextSupplier.UpdateContextList.Select(context => (object)context.GameInfo.BuildId).FirstOrDefault(queuedKeys.Contains)
                   ?? queuedKeys[0];
        }

        /// <summary>
        /// A finished build leaves the update center.
        /// </summary>
        public override void OnFinished(object key)
        {
            _updateCenterContextSupplier.DeleteUpdateContext((BuildId)key);
        }
    }
}
