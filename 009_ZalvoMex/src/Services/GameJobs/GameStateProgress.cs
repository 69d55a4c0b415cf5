using Formula.Data.Game;
using Formula.Data.GameServices;
using Formula.States.Data;
using Formula.Updaters.Data;

namespace ZalvoMex.Services.GameJobs
{
    /// <summary>
    /// Job progress with download, moved-data and patching figures and the status to apply.
    /// </summary>
    public class GameStateProgress : StateProgress
    {
        private GameProgressStatus _gameProgressStatus;
        private readonly UpdateProgressInfo _updateProgressInfo;
        private readonly UpdateProgressType _updateProgressType;
        private readonly int _download;
        private readonly int _movedDataSize;
        private readonly int _patching;
        private Formula.Data.GameServices.GameServiceStatus _gameServiceStatus;
        private bool _ignoreWorkingStatus;
        private bool _setIsRunningProcess;
    }
}
