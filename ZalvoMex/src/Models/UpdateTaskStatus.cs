/*
 * States an update task goes through, from pending and preprocessing to pausing and resuming, plus
 * error.
 */
namespace ZalvoMex.Models {
    public enum UpdateTaskStatus {
        None,
        Working,
        DisableWorking,
        Error,
        Pending,
        Preprocessing,
        Processing,
        Resuming,
        Pausing
    }
}
