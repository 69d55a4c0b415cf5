using ReactiveUI;

namespace ZalvoMex.Models {
    /// <summary>
    /// Countdown shown in a dialog, defaulting to 15 seconds.
    /// </summary>
    public class DialogCountdown {
        private const int DefaultCountdownSeconds = 15;
        private string _countdownMessage;
        private readonly int _durationOfSeconds;
        /// <summary>
        /// Nullable, so a countdown may carry no yes or no choice at all.
        /// </summary>
        private readonly bool? _isYesCountDown;
    }
}
