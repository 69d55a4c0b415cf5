/*
 * Immutable snapshot of a game's current service status, its play status and an optional earlier
 * status, all fixed at construction because the class is sealed and its fields are readonly.
 */
using Formula.Data.GameServices;

namespace ZalvoMex.Models {
    /// <summary>
    /// Current service status alongside the status before playing, which may be null.
    /// </summary>
    public sealed class GameServiceStatusInfo {
        private readonly GameServiceStatus _currentGameServiceStatus;
        private readonly GameServiceStatus? _serviceStatusBeforePlaying;
        private readonly PlayStatus _playStatus;

        /// <summary>
        /// The arguments are stored as given, with no checks.
        /// </summary>
        public GameServiceStatusInfo(GameServiceStatus currentGameServiceStatus, GameServiceStatus? serviceStatusBeforePlaying, PlayStatus playStatus)
        {
            _currentGameServiceStatus = currentGameServiceStatus;
            _serviceStatusBeforePlaying = serviceStatusBeforePlaying;
            _playStatus = playStatus;
        }

        public GameServiceStatus CurrentGameServiceStatus => _currentGameServiceStatus;

        public PlayStatus PlayStatus => _playStatus;
    }
}
