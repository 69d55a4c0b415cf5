using ZalvoMex.Services.SelfUpdate;

namespace ZalvoMex.Services.GameJobs
{
    /// <summary>
    /// Context for updating the launcher itself through a self-update task handler.
    /// </summary>
    public class PurpleUpdateContext : GameJobContext
    {
        private readonly ISelfUpdateTaskHandler _selfUpdateTaskHandler;
    }
}
