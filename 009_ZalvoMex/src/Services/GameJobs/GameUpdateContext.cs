using Formula.Data.Game;
using ZalvoMex.Models;

namespace ZalvoMex.Services.GameJobs
{
    /// <summary>
    /// Update job options, including how many levels are already done.
    /// </summary>
    public class GameUpdateContext : GameJobContext
    {
        private int _completedLevel;
        private UpdateRequestType _updateRequestType;
        /// <summary>
        /// When true, the update also repairs the game's executable files.
        /// </summary>
        private bool _isRepairExecutableFiles;
    }
}
