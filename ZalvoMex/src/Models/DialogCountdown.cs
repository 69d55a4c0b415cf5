/*
 * An immutable countdown for a dialog, made of a message, a length in seconds and a nullable
 * answer. The constructor sets all three once, and properties only read them back.
 */
using ReactiveUI;

namespace ZalvoMex.Models {
    public class DialogCountdown {
        private const int DefaultCountdownSeconds = 15;
        private string _countdownMessage;
        private readonly int _durationOfSeconds;
        private readonly bool? _isYesCountDown;

        /// <summary>
        /// Leaving out the duration gives DefaultCountdownSeconds, which is 15. Leaving out the
        /// answer gives null.
        /// </summary>
        public DialogCountdown(string countdownMessage, int durationOfSeconds = DefaultCountdownSeconds, bool? isYesCountDown = null) {
            _countdownMessage = countdownMessage;
            _durationOfSeconds = durationOfSeconds;
            _isYesCountDown = isYesCountDown;
        }

        public string CountdownMessage => _countdownMessage;

        public int DurationOfSeconds => _durationOfSeconds;

        /// <summary>
        /// The answer of a dialog whose countdown runs out.
        /// </summary>
        public bool? IsYesCountDown => _isYesCountDown;
    }
}
