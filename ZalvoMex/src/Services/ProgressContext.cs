/*
 * Observable set of progress values for an install or update, bound through ReactiveUI. It holds
 * sizes as text, file counts, requirement package counts and two progress values, plus a second
 * set of size and file values for integrity (level) updates, and an UpdateType. It does no
 * calculation of its own: other code writes the values, and each setter raises a change
 * notification.
 */
using System.Reactive;
using System.Reactive.Linq;
using System.Diagnostics.CodeAnalysis;
using System.Windows;
using JetBrains.Annotations;
using ZalvoMex.Common;
using ZalvoMex.Models;
using ZalvoMex.Properties;
using ZalvoMex.ViewModels;
using ReactiveUI;
using ZalvoMex.Services.Game;
using Formula.Data.Game;
using Formula.Domain;
using Formula.Services.Platform.Data;

namespace ZalvoMex.Services
{
    /// <summary>
	/// 진행 상황 컨텍스트
	/// </summary>
    [SuppressMessage("ReSharper", "LocalizableElement", Justification = "Targeted from all languages")]
    public class ProgressContext : ReactiveObject, IProgressContext
    {
        private string _downloadedSizeText;

        private long _fileCount;

        private double _progress;

        private ProgressDisplayType _progressDisplayType;

        private string _totalDownloadSizeText;

        private long _totalFileCount;

        private int _requirementPackageCount;

        private int _totalRequirementPackageCount;

        private double _downloadProgress;

        private bool _isDownloadCompleted;

        /// <summary>
        /// 무결성 갱신 시 적용되는 값
        /// </summary>
        private string _levelUpdateDownloadedSizeText;

        /// <summary>
        /// 무결성 갱신 시 적용되는 값
        /// </summary>
        private string _levelUpdateTotalDownloadSizeText;

        /// <summary>
        /// 무결성 갱신 시 적용되는 값
        /// </summary>
        private long _levelUpdateFileCount;

        /// <summary>
        /// 무결성 갱신 시 적용되는 값
        /// </summary>
        private long _levelUpdateTotalFileCount;

        private ProgressDisplayType _downloadProgressDisplayType;

        /// <summary>
        /// Selects which set of progress values is shown.
        /// </summary>
        private UpdateType _updateType;

        public string DownloadedSizeText
        {
            get => _downloadedSizeText;
            // RaiseAndSetIfChanged compares with the stored value and only on a difference stores
            // it and notifies, so setting the same text again raises nothing.
            set => this.RaiseAndSetIfChanged(ref _downloadedSizeText, value);
        }

        public long FileCount
        {
            get => _fileCount;
            set => this.RaiseAndSetIfChanged(ref _fileCount, value);
        }

        public double Progress
        {
            get => _progress;
            set => this.RaiseAndSetIfChanged(ref _progress, value);
        }

        /// <summary>
        /// One display type for the overall progress and a separate one for the download progress;
        /// each is set on its own.
        /// </summary>
        public ProgressDisplayType ProgressDisplayType
        {
            get => _progressDisplayType;
            set => this.RaiseAndSetIfChanged(ref _progressDisplayType, value);
        }

        public string TotalDownloadSizeText
        {
            get => _totalDownloadSizeText;
            set => this.RaiseAndSetIfChanged(ref _totalDownloadSizeText, value);
        }

        public long TotalFileCount
        {
            get => _totalFileCount;
            set => this.RaiseAndSetIfChanged(ref _totalFileCount, value);
        }

        public int RequirementPackageCount
        {
            get => _requirementPackageCount;
            set => this.RaiseAndSetIfChanged(ref _requirementPackageCount, value);
        }

        public int TotalRequirementPackageCount
        {
            get => _totalRequirementPackageCount;
            set => this.RaiseAndSetIfChanged(ref _totalRequirementPackageCount, value);
        }

        public double DownloadProgress
        {
            get => _downloadProgress;
            set => this.RaiseAndSetIfChanged(ref _downloadProgress, value);
        }

        public bool IsDownloadCompleted
        {
            get => _isDownloadCompleted;
            set => this.RaiseAndSetIfChanged(ref _isDownloadCompleted, value);
        }

        /// <summary>
        /// The level update values have properties of their own, so an integrity update can show
        /// its sizes and counts without overwriting the regular ones.
        /// </summary>
        public string LevelUpdateDownloadedSizeText
        {
            get => _levelUpdateDownloadedSizeText;
            set => this.RaiseAndSetIfChanged(ref _levelUpdateDownloadedSizeText, value);
        }

        public string LevelUpdateTotalDownloadSizeText
        {
            get => _levelUpdateTotalDownloadSizeText;
            set => this.RaiseAndSetIfChanged(ref _levelUpdateTotalDownloadSizeText, value);
        }

        public long LevelUpdateFileCount
        {
            get => _levelUpdateFileCount;
            set => this.RaiseAndSetIfChanged(ref _levelUpdateFileCount, value);
        }

        public long LevelUpdateTotalFileCount
        {
            get => _levelUpdateTotalFileCount;
            set => this.RaiseAndSetIfChanged(ref _levelUpdateTotalFileCount, value);
        }

        public ProgressDisplayType DownloadProgressDisplayType
        {
            get => _downloadProgressDisplayType;
            set => this.RaiseAndSetIfChanged(ref _downloadProgressDisplayType, value);
        }

        /// <summary>
        /// Its change notifies like the other properties, so bound views learn which set of values
        /// applies.
        /// </summary>
        public UpdateType UpdateType
        {
            get => _updateType;
            set => this.RaiseAndSetIfChanged(ref _updateType, value);
        }
    }
}
