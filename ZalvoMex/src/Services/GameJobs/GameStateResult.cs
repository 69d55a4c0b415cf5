/*
 * Carries the outcome of a game job beyond the base state result: elapsed time, byte counts, the
 * tiny update mode the updater reported, and a text error from the game service. GameUpdaterBase
 * fills these in one place, CreateResult, when it sets its completion. GameUpdater sets only the
 * success flag and the error when the signed address is refused.
 */
using System;
using Formula.Data.Game;
using Formula.Data.GameServices;
using Formula.Updaters.Data;
using Formula.States.Data;
using Formula.Agents.PurpleOn.Models;

namespace ZalvoMex.Services.GameJobs
{
    public class GameStateResult : StateResult
    {
        private readonly GameInfo _baseGameInfo;
        private readonly GameServiceStatus _baseGameServiceStatus;
        
        private TimeSpan _totalTime;
        private ulong _totalUploadSize;
        private ulong _totalDownloadSize;
        private ulong _totalSize;
        private int _reconnectCount;
        private TinyUpdateMode _tinyUpdateMode;
        private PurpleOnResponseCode _downloadResponseCode;
        private string _gameServiceError;

        public TimeSpan TotalTime
        {
            get => _totalTime;
            set => _totalTime = value;
        }

        public ulong TotalUploadSize
        {
            get => _totalUploadSize;
            set => _totalUploadSize = value;
        }

        public ulong TotalDownloadSize
        {
            get => _totalDownloadSize;
            set => _totalDownloadSize = value;
        }

        /// <summary>
        /// In the updater's results this holds the total bytes the update announced, while
        /// TotalDownloadSize holds the bytes downloaded so far. For example, 500 of 800 means the
        /// job ended partway.
        /// </summary>
        public ulong TotalSize
        {
            get => _totalSize;
            set => _totalSize = value;
        }

        public TinyUpdateMode TinyUpdateMode
        {
            get => _tinyUpdateMode;
            set => _tinyUpdateMode = value;
        }

        public string GameServiceError
        {
            get => _gameServiceError;
            set => _gameServiceError = value;
        }
    }
}
