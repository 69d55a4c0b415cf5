/*
 * A bindable badge dot model whose properties raise change notifications through ReactiveUI. Its
 * type starts at None.
 */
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
        private int _notificationCount;

        /// <summary>
        /// The dot shows that something new waits behind the item.
        /// </summary>
        public bool HasNotification { get => _hasNotification; set => this.RaiseAndSetIfChanged(ref _hasNotification, value); }
    }

    /// <summary>
    /// The kinds of badge dot. None comes first, so it is the default value of the enum.
    /// </summary>
    public enum BadgeDotType
    {
        None,
        Notification,
        KeepNotification,
        Error,
        Streaming
    }
}
