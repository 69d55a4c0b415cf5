using Formula.Core.Types;
using Formula.Services.Log.Handlers;
using Formula.Updaters.Data;
using ZalvoMex.AppSetting;
using ZalvoMex.Events;
using ZalvoMex.Exceptions;
using ZalvoMex.Handlers;
using ZalvoMex.Infrastructure.BackgroundExec;
using ZalvoMex.Models;
using ZalvoMex.Models.GameUsers;
using ZalvoMex.Properties;
using ZalvoMex.Services.Background;
using ZalvoMex.Services.Dialog;
using ZalvoMex.Services.Notifications;
using ZalvoMex.Utils;
using System;
using System.Diagnostics;
using System.Net.Http;
using System.Reactive.Linq;
using System.Runtime.CompilerServices;
using System.Threading;
using System.Windows;
using AsyncAwaitBestPractices;
using Formula.Services.Log.Models;
using Formula.Core;
using Formula.Services.Log.Models.Logis;
using ZalvoMex.Services.UpdateSystem;
using static System.Net.WebRequestMethods;

namespace ZalvoMex.Services.SelfUpdate
{
    /// <summary>
    /// Purple의 자체 업데이트 이벤트를 처리하는 Handler를 나타냅니다.
    /// </summary>
    public sealed class SelfUpdateTaskHandler : IDisposable, ISelfUpdateTaskHandler
    {
        #region Private Field
        /// <summary>
        /// Runs one self-update: copy, check and update, timing each phase and reporting progress
        /// and status.
        /// </summary>
        private readonly IDisposable _events;
        private readonly SelfUpdateCopier _selfUpdateCopier;
        private readonly ISelfUpdateLogger _selfUpdateLogger;
        private readonly SelfUpdateProcessor _selfUpdateProcessor;
        /// <summary>
        /// Measures the phases; the elapsed fields hold each phase's time.
        /// </summary>
        private readonly Stopwatch _stopwatch;
        private readonly IUpdateInfoChecker _updateInfoChecker;
        private TimeSpan _checkFilesElapsed;
        private TimeSpan _copyFilesElapsed;
        /// <summary>
        /// Cancelled by StopAsync.
        /// </summary>
        private CancellationTokenSource _cts;
        private SelfUpdateStatus _currentUpdateStatus;
        private string _currentVersion;
        private bool _isLatest;
        /// <summary>
        /// Last reported progress and its status, kept so repeats are not reported again.
        /// </summary>
        private double _lastProgress;
        private SelfUpdateStatus _lastProgressStatus;
        private Formula.Data.Game.GameInfo _launcherGameInfo;
        private SelfUpdateType _selfUpdateType;
        private string _targetVersion;
        private TimeSpan _updateElapsed;
        /// <summary>
        /// When true, the copy phase is used.
        /// </summary>
        private bool _useCopyFiles;
        private EventHandler<SelfUpdateProgressEventArgs> _progressChanged;
        private EventHandler<SelfUpdateEventArgs> _statusChanged;
        #endregion
    }
}
