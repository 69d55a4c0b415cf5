/*
 * Outcome of starting a game update, including a skip caused by another build.
 */
namespace ZalvoMex.Models {
    public enum GameUpdateStartResult {
        Started,
        Failed,
        SkippedByOtherBuild
    }
}
