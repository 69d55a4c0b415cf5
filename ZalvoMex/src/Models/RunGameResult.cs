/*
 * The result of running a game, with the PurpleOn response code.
 */
using Formula.Agents.PurpleOn.Models;

namespace ZalvoMex.Models {
    public class RunGameResult {
        private readonly bool _isRanGame;
        private readonly PurpleOnResponseCode _purpleOnResponseCode;
    }
}
