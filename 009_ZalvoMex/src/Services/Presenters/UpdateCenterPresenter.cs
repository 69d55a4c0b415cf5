using Formula.Helper;
using Formula.Updaters.Data;
using log4net.Core;
using ModernWpf;
using ZalvoMex.Converters;
using ZalvoMex.Handlers;
using ZalvoMex.Models;
using ZalvoMex.Services.Dialog;
using ZalvoMex.Services.Game;
using ZalvoMex.Services.UpdateCenter;
using Splat;
using System;
using System.Reactive;
using System.Threading;
using System.Timers;
using System.Windows;

namespace ZalvoMex.Services.Presenters
{
    /// <summary>
    /// Presents update-center download progress and periodically checks download performance.
    /// </summary>
    public class UpdateCenterPresenter : ProgressContextPresenterBase
    {
        #region Const fileds
        /// <summary>
        /// Progress is refreshed at most every 200 ms, which is five updates per second.
        /// </summary>
        private const int ProgressUpdateIntervalMilliseconds = 200;
        /// <summary>
        /// The performance timer fires once per second.
        /// </summary>
        private const int PerformanceCheckIntervalSeconds = 1;
        #endregion Const

        #region Private Fields
        private readonly IUpdateCenterContextSupplier _updateCenterContextSupplier;
        private readonly UpdateErrorHandlerFactory _updateErrorHandlerFactory;
        private readonly INavigationViewContext _navigationViewContext;
        private readonly IDownloadSpeedDisplayCalculator _downloadSpeedDisplayCalculator;

        /// <summary>
        /// Null until the performance check starts.
        /// </summary>
        private System.Timers.Timer _performanceCheckTimer = null;

        /// <summary>
        /// Most recent progress snapshot, or null before the first report.
        /// </summary>
        private UpdateProgressInfo _lastProgressInfo = null;

        /// <summary>
        /// MaxValue marks that no update time has been recorded yet.
        /// </summary>
        private DateTime _updateTime = DateTime.MaxValue;
        private UpdateCenterMenuItem _updateCenterMenuItem;
        #endregion Private Fields
    }
}
