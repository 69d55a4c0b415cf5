using Formula.Data.Game;
using Formula.Services.Log.Models.Logis.Payloads;
using Formula.Updaters.Data;

namespace Formula.Services.Log.Models.Logis.Params
{
    /// <summary>
    /// What a game update job's logs share: the game, the mode, the request and the user's flow.
    /// </summary>
    public class GameUpdateParams
    {
        private readonly GameInfo _gameInfo;
        private readonly int _updateMode;
        private readonly string _updateRequestType;
        private readonly string _logTrackers;

        public GameUpdateParams(GameInfo gameInfo, int updateMode, string updateRequestType, string logTrackers)
        {
            _gameInfo = gameInfo;
            _updateMode = updateMode;
            _updateRequestType = updateRequestType;
            _logTrackers = logTrackers;
        }

        /// <summary>
        /// The payload under key, with the job's figures as progressInfo gives them.
        /// </summary>
        public GameUpdatePayload ToPayload(LogisLogKeys key, UpdateProgressInfo progressInfo = null, string errorCode = null)
        {
            return new GameUpdatePayload
            {
                Key = key,
                UpdateMode = _updateMode,
                UpdateRequestType = _updateRequestType,
                GameId = _gameInfo.GameId,
                AppGroupCode = _gameInfo.AppGroupCode,
                UpdateServerAddress = _gameInfo.UpdateInfo?.Address,
                GameInstallPath = _gameInfo.UpdateInfo?.TargetDirectory,
                LogTrackers = _logTrackers,
                ErrorCode = errorCode,
                LocalGlobalVersion = progressInfo?.LocalVersion ?? 0,
                UpdateGlobalVersion = progressInfo?.GlobalVersion ?? 0,
                TinyUpdateMode = (int)(progressInfo?.Mode ?? 0),
                TotalFileCount = (int)(progressInfo?.TotalFileCount ?? 0),
                TotalDownloadBytes = progressInfo?.DownloadedBytes ?? 0,
                TotalFileMergedBytes = progressInfo?.UpdatedBytes ?? 0,
            };
        }
    }
}
