/*
 * Holds whether a game is running, for a launcher notice.
 */
namespace ZalvoMex.Models {
    public class LauncherNotifyInfo {
        private readonly bool _isGameRunning;
    }
}
