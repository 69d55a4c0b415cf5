using System;
using Formula.Core.Extensions;
using Formula.Data.Game;
using Formula.Data.GameServices;
using Formula.Data.Lake;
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
        private BitmapImage _gameLogoImage;
        private GameInfo _gameInfo;
        private UpdateRequestType _updateRequestType;
        private IUpdateErrorHandler _lastErrorHandler;
        private UpdateProgressInfo _progressInfo;
    }
}
