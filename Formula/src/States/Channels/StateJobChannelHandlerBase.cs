using System.Collections.Generic;

namespace Formula.States.Channels
{
    /// <summary>
    /// Hears of a channel's jobs and chooses which queued key runs next.
    /// </summary>
    public abstract class StateJobChannelHandlerBase
    {
        /// <summary>
        /// The key whose job runs next, out of the queued keys in queue order; the first by default.
        /// </summary>
        public virtual object SelectNext(IReadOnlyList<object> queuedKeys) => queuedKeys[0];

        public virtual void OnEnqueued(object key)
        {
        }

        public virtual void OnFinished(object key)
        {
        }
    }
}
