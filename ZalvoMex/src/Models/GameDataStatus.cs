/*
 * Load states of game data, with network errors kept apart from other errors.
 */
namespace ZalvoMex.Models {
    public enum GameDataStatus {
        Loading,
        Error,
        Success,
        Idle,
        Pending,
        Loaded,
        NetworkError
    }
}
