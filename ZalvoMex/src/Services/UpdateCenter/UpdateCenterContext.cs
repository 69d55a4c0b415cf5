/*
 * Holds the observable state of one game's entry in the update center. The game info is fixed when
 * the entry is made, and GameId reads through it. Every other property is a ReactiveUI property
 * whose setter raises PropertyChanging and PropertyChanged only when the new value differs from
 * the stored one, so views watching the entry see each real change once and see nothing when a
 * value is set again unchanged.
 */
using System;
using Formula.Data.Game;
using Formula.Data.GameServices;
using Formula.Domain;
using ZalvoMex.Handlers;
using ZalvoMex.Models;
using Formula.Updaters.Data;
using ReactiveUI;
using System.Windows.Media.Imaging;

namespace ZalvoMex.Services.UpdateCenter
{
    /// <summary>
    /// ReactiveObject implementation of IUpdateCenterContext; setters raise change notifications.
    /// </summary>
    public class UpdateCenterContext : ReactiveObject, IUpdateCenterContext
    {
        private string _gameLogo;
        private UpdateCenterRequest _updateCenterRequest;
        private UpdateMode _updateMode;
        /// <summary>
        /// Backs ServiceStatus.
        /// </summary>
        private GameServiceStatus _updateState;
        private UpdateTargetType _updateTargetType;
        private TimeSpan _remainingTime;
        private double _totalDownloadDeltaBytes;
        private double _deltaCaptureCount;
        private double _downloadDeltaBytes;
        private double _peakDownloadDeltaBytes;
        private double _diskWriteDeltaBytes;
        private IProgressContext _progressContext;
        private PublisherType _publisherType;
        private string _gameBuildTitle;
        private object _gameLogoImage;
        private GameInfo _gameInfo;
        private UpdateRequestType _updateRequestType;
        private IUpdateErrorHandler _lastErrorHandler;
        private UpdateProgressInfo _progressInfo;

        /// <summary>
        /// The game info is kept as given and never replaced, so GameId and GameInfo stay the same
        /// for the entry's lifetime.
        /// </summary>
        public UpdateCenterContext(GameInfo gameInfo)
        {
            _gameInfo = gameInfo;
        }

        /// <summary>
        /// Read from the game info on each call, so it raises no change notification of its own.
        /// </summary>
        public string GameId => _gameInfo.GameId;

        public GameInfo GameInfo => _gameInfo;

        public IProgressContext ProgressContext
        {
            get => _progressContext;
            // RaiseAndSetIfChanged compares with the default equality comparer; setting the same
            // reference again raises nothing.
            set => this.RaiseAndSetIfChanged(ref _progressContext, value);
        }

        public UpdateMode UpdateMode
        {
            get => _updateMode;
            set => this.RaiseAndSetIfChanged(ref _updateMode, value);
        }

        public string GameBuildTitle
        {
            get => _gameBuildTitle;
            set => this.RaiseAndSetIfChanged(ref _gameBuildTitle, value);
        }

        public GameServiceStatus ServiceStatus
        {
            get => _updateState;
            // The backing field's name differs from the property's, but the notifications still
            // carry ServiceStatus, because RaiseAndSetIfChanged takes the caller member's name.
            set => this.RaiseAndSetIfChanged(ref _updateState, value);
        }

        public IUpdateErrorHandler LastErrorHandler
        {
            get => _lastErrorHandler;
            set => this.RaiseAndSetIfChanged(ref _lastErrorHandler, value);
        }

        public UpdateTargetType UpdateTargetType
        {
            get => _updateTargetType;
            set => this.RaiseAndSetIfChanged(ref _updateTargetType, value);
        }

        public UpdateRequestType UpdateRequestType
        {
            get => _updateRequestType;
            set => this.RaiseAndSetIfChanged(ref _updateRequestType, value);
        }

        public string GameLogo
        {
            get => _gameLogo;
            set => this.RaiseAndSetIfChanged(ref _gameLogo, value);
        }

        public object GameLogoImage
        {
            get => _gameLogoImage;
            set => this.RaiseAndSetIfChanged(ref _gameLogoImage, value);
        }

        public PublisherType PublisherType
        {
            get => _publisherType;
            set => this.RaiseAndSetIfChanged(ref _publisherType, value);
        }

        public UpdateCenterRequest UpdateCenterRequest
        {
            get => _updateCenterRequest;
            set => this.RaiseAndSetIfChanged(ref _updateCenterRequest, value);
        }

        public UpdateProgressInfo ProgressInfo
        {
            get => _progressInfo;
            set => this.RaiseAndSetIfChanged(ref _progressInfo, value);
        }

        public double DownloadDeltaBytes
        {
            get => _downloadDeltaBytes;
            // Set at each capture; a value equal to the last one, such as a second delta of zero,
            // raises no notification.
            set => this.RaiseAndSetIfChanged(ref _downloadDeltaBytes, value);
        }

        public double PeakDownloadDeltaBytes
        {
            get => _peakDownloadDeltaBytes;
            // This setter does not compare with DownloadDeltaBytes; whatever computes the peak has
            // to set it.
            set => this.RaiseAndSetIfChanged(ref _peakDownloadDeltaBytes, value);
        }

        public TimeSpan RemainingTime
        {
            get => _remainingTime;
            // TimeSpan compares by value, so setting an equal duration raises nothing.
            set => this.RaiseAndSetIfChanged(ref _remainingTime, value);
        }

        public double TotalDownloadDeltaBytes
        {
            get => _totalDownloadDeltaBytes;
            // With DeltaCaptureCount this gives the average per capture, for example 3000 bytes
            // over 3 captures is 1000; neither setter keeps the two in step.
            set => this.RaiseAndSetIfChanged(ref _totalDownloadDeltaBytes, value);
        }

        public double DeltaCaptureCount
        {
            get => _deltaCaptureCount;
            // Stored as a double, so dividing the total by it needs no cast; a count of 0 would
            // make that average NaN or infinity.
            set => this.RaiseAndSetIfChanged(ref _deltaCaptureCount, value);
        }

        public double DiskWriteDeltaBytes
        {
            get => _diskWriteDeltaBytes;
            set => this.RaiseAndSetIfChanged(ref _diskWriteDeltaBytes, value);
        }
    }
}
