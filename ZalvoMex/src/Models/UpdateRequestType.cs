/*
 * Why an update was asked for: normally, automatically, forced, or as part of an install.
 */
namespace ZalvoMex.Models {
    public enum UpdateRequestType {
        Normal,
        AutoUpdate,
        ForceUpdate,
        InstallUpdate
    }
}
