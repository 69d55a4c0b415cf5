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
using static Formula.Core.Extensions.ProcessExtensions;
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
    }
}
