/*
 * States of a module through update and execution, including failure, cancellation, and being held
 * back by a Purple update.
 */
namespace ZalvoMex.Models {
    public enum ModuleServiceStatus {
        None,
        Updating,
        CanceledUpdate,
        FailedUpdate,
        CompletedUpdate,
        DisableByPurpleUpdate,
        BackgroundExecuting,
        ForegroundExecuting,
        Activating,
        Executed,
        FailedExecute
    }
}
