/*
 * Progress context for the launcher's major update; it adds the update status and whether a major
 * update is available to the inherited progress values, each raising change notifications.
 */
using System.Windows;
using Formula.Services.Platform.Services;
using JetBrains.Annotations;
using ZalvoMex.Common;
using ZalvoMex.Managers;
using ZalvoMex.Properties;
using ZalvoMex.Services.SelfUpdate;
using ReactiveUI;
using System.Reactive;
using System.Reactive.Linq;
using Formula.Services.Log.Handlers;
using Formula.Updaters;

namespace ZalvoMex.Services
{
    /// <summary>
    /// Purple 대규모 업데이트 컨텍스트
    /// </summary>
    public class PurpleMajorUpdateContext : ProgressContext
    {
        private bool _isProgressExpanded;

        /// <summary>
        /// Major update state and whether the progress panel is expanded.
        /// </summary>
        private SelfUpdateStatus _selfUpdateStatus;

        private bool _isMajorUpdateAvailable;

        /// <summary>
        /// UpdateServiceStarter watches this status: a value other than None disables the modules,
        /// and module updates wait while it is Updating.
        /// </summary>
        public SelfUpdateStatus SelfUpdateStatus
        {
            get => _selfUpdateStatus;
            set => this.RaiseAndSetIfChanged(ref _selfUpdateStatus, value);
        }

        public bool IsMajorUpdateAvailable
        {
            get => _isMajorUpdateAvailable;
            set => this.RaiseAndSetIfChanged(ref _isMajorUpdateAvailable, value);
        }
    }
}
