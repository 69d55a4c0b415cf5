/*
 * Whether an update is a plain one or one of the level-update parts.
 */
namespace ZalvoMex.Models {
    public enum UpdateType {
        Default,
        RequiredLevelUpdate,
        RemainingLevelUpdate
    }
}
