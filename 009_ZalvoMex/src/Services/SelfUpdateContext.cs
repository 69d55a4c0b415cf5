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
    }
}
