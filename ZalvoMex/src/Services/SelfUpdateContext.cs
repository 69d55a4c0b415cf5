/*
 * Observable self-update state for binding: whether a newer version exists, whether to show its
 * notice, the minor update's status, and the major update's own context. UpdateServiceStarter
 * watches the minor status and the major context's status to decide when module updates may start.
 */
using ZalvoMex.Properties;
using ReactiveUI;
using System.Windows;
using JetBrains.Annotations;
using Formula.Services.Log.Handlers;
using ZalvoMex.Common;
using ZalvoMex.Managers;
using ZalvoMex.Services.SelfUpdate;
using Formula.Core.Extensions;

namespace ZalvoMex.Services
{
    /// <summary>
	/// 개인 업데이트 컨텍스트를 나타냅니다
	/// </summary>
    public class SelfUpdateContext : ReactiveObject
    {
        private bool _isLatestVersionAvailable;

        private bool _showLatestVersionNotification;

        /// <summary>
        /// Status of the minor self-update; major updates are tracked by _purpleMajorUpdateContext.
        /// </summary>
        private SelfUpdateStatus _minorSelfUpdateStatus;

        [NotNull]
        private PurpleMajorUpdateContext _purpleMajorUpdateContext;

        /// <summary>
        /// The major context comes from the constructor and is marked NotNull, but nothing here
        /// checks it.
        /// </summary>
        public SelfUpdateContext(PurpleMajorUpdateContext purpleMajorUpdateContext)
        {
            _purpleMajorUpdateContext = purpleMajorUpdateContext;
        }

        public bool IsLatestVersionAvailable
        {
            get => _isLatestVersionAvailable;
            set => this.RaiseAndSetIfChanged(ref _isLatestVersionAvailable, value);
        }

        public bool ShowLatestVersionNotification
        {
            get => _showLatestVersionNotification;
            set => this.RaiseAndSetIfChanged(ref _showLatestVersionNotification, value);
        }

        public SelfUpdateStatus MinorSelfUpdateStatus
        {
            get => _minorSelfUpdateStatus;
            set => this.RaiseAndSetIfChanged(ref _minorSelfUpdateStatus, value);
        }

        /// <summary>
        /// Replacing the context notifies, and a WhenAnyValue watcher on
        /// PurpleMajorUpdateContext.SelfUpdateStatus then follows the new object.
        /// </summary>
        public PurpleMajorUpdateContext PurpleMajorUpdateContext
        {
            get => _purpleMajorUpdateContext;
            set => this.RaiseAndSetIfChanged(ref _purpleMajorUpdateContext, value);
        }
    }
}
