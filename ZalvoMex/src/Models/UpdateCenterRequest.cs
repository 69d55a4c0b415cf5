/*
 * A request sent to the update center: none, force a start, or cancel.
 */
namespace ZalvoMex.Models {
    public enum UpdateCenterRequest {
        None = 0,
        ForceStart = 1,
        Cancel = 2
    }
}
