/*
 * State of one game's entry in the update center, with property change notifications for binding.
 * It holds the game, the update mode and request, the service status, the logo, the progress and
 * the download figures.
 */
using System;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Windows.Media.Imaging;
using Formula.Data.Game;
using ZalvoMex.Handlers;
using ZalvoMex.Models;
using ReactiveUI;
using Formula.Data.GameServices;
using Formula.Domain;
using Formula.Updaters.Data;

namespace ZalvoMex.Services.UpdateCenter
{
    public interface IUpdateCenterContext : INotifyPropertyChanged, IReactiveObject, INotifyPropertyChanging, Splat.IEnableLogger
    {
        IProgressContext ProgressContext { get; set; }

        /// <summary>
        /// When a job for the same build arrives, the supplier overwrites the mode, the request
        /// type and the service status in place.
        /// </summary>
        UpdateMode UpdateMode { get; set; }

        /// <summary>
        /// ResetUpdateRequiredContextList matches entries by this id, ignoring case.
        /// </summary>
        string GameId { get; }

        GameInfo GameInfo { get;  }

        string GameBuildTitle { get; set; }

        GameServiceStatus ServiceStatus { get; set; }

        IUpdateErrorHandler LastErrorHandler { get; set; }

        UpdateTargetType UpdateTargetType { get; set; }

        UpdateRequestType UpdateRequestType { get; set; }

        string GameLogo { get; set; }

        /// <summary>
        /// The logo's image (a WPF image where the view shows one), held as an object so that the entries load where WPF
        /// does not (Mono, for the tests).
        /// </summary>
        object GameLogoImage { get; set; }

        PublisherType PublisherType { get; set; }

        UpdateCenterRequest UpdateCenterRequest { get; set; }

        UpdateProgressInfo ProgressInfo { get; set; }

        /// <summary>
        /// Download and disk-write figures are plain doubles, set by whoever tracks the progress.
        /// </summary>
        double DownloadDeltaBytes { get; set; }

        double PeakDownloadDeltaBytes { get; set; }

        TimeSpan RemainingTime { get; set; }

        double TotalDownloadDeltaBytes { get; set; }

        double DeltaCaptureCount { get; set; }

        double DiskWriteDeltaBytes { get; set; }
    }
}
