using ReactiveUI;

namespace ZalvoMex.Models
{
    public sealed class BadgeDotContent : ReactiveObject
    {
        private BadgeDotType _badgeDotType = BadgeDotType.None;
        private bool _hasNotification;
        private bool _isError;
        private bool _isStreaming;
        private bool _hasKeepNotification;
        /// <summary>
        /// Count shown in the badge.
        /// </summary>
        private int _notificationCount;
    }

    public enum BadgeDotType
    {
        /// <summary>
        /// Badge kinds, each exclusive of the others.
        /// </summary>
        None,
        Notification,
        KeepNotification,
        Error,
        Streaming
    }
}
