/*
 * Load states of a game group, including its removal.
 */
namespace ZalvoMex.Models {
    public enum GameGroupLoadState {
        Idle,
        Loading,
        Loaded,
        Failed,
        Removed
    }
}
