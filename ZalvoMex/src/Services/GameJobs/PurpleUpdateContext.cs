/*
 * Job context for updating the launcher itself. The update mode is fixed to Update, and the
 * self-update task handler given at construction travels with the context to whoever runs the job.
 */
using ZalvoMex.Services.SelfUpdate;

namespace ZalvoMex.Services.GameJobs
{
    public class PurpleUpdateContext : GameJobContext
    {
        private readonly ISelfUpdateTaskHandler _selfUpdateTaskHandler;

        public PurpleUpdateContext(Formula.Data.Game.GameInfo gameInfo, ISelfUpdateTaskHandler selfUpdateTaskHandler)
            : base(gameInfo, ZalvoMex.Models.UpdateMode.Update)
        {
            _selfUpdateTaskHandler = selfUpdateTaskHandler;
        }

        public ISelfUpdateTaskHandler SelfUpdateTaskHandler => _selfUpdateTaskHandler;
    }
}
