/*
 * Records a game's status before play, its play status, and whether play succeeded.
 */
using Formula.Data.GameServices;

namespace ZalvoMex.Models {
    public class GamePlayStatusInfo {
        private readonly GameServiceStatus? _statusBeforePlaying;
        private readonly PlayStatus _playStatus;
        private readonly bool _isPlaySucceeded;
    }
}
