/*
 * The state of an update center entry: working, waiting, or able to start.
 */
namespace ZalvoMex.Models {
    public enum UpdateCenterItemType {
        Working,
        Pending,
        Updatable
    }
}
