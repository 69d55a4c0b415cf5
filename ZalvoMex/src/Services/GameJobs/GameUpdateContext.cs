/*
 * Holds one update job's request: how it was asked for, whether executable files are repaired, and
 * the level already completed. CompletedLevel is writable because GameUpdater copies each
 * completed level back into the context while the job runs. A later StartUpdater on the same
 * context therefore begins from that level rather than from zero.
 */
using Formula.Data.Game;
using ZalvoMex.Models;

namespace ZalvoMex.Services.GameJobs
{
    public class GameUpdateContext : GameJobContext
    {
        private int _completedLevel;
        private UpdateRequestType _updateRequestType;
        private bool _isRepairExecutableFiles;

        public GameUpdateContext(GameInfo gameInfo, UpdateMode updateMode, UpdateRequestType updateRequestType, int completedLevel = 0, bool isRepairExecutableFiles = false)
            : base(gameInfo, updateMode)
        {
            _updateRequestType = updateRequestType;
            _completedLevel = completedLevel;
            _isRepairExecutableFiles = isRepairExecutableFiles;
        }

        public int CompletedLevel
        {
            get => _completedLevel;
            set => _completedLevel = value;
        }

        public UpdateRequestType UpdateRequestType => _updateRequestType;

        public bool IsRepairExecutableFiles => _isRepairExecutableFiles;
    }
}
