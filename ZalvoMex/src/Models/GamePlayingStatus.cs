/*
 * Whether a game is playing, exiting, or neither.
 */
namespace ZalvoMex.Models {
    public enum GamePlayingStatus {
        None,
        Playing,
        Exiting
    }
}
