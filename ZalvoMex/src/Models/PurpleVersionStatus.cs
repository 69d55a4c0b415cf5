/*
 * Whether the launcher is current, updating, or has a newer version available.
 */
namespace ZalvoMex.Models {
    public enum PurpleVersionStatus {
        LatestVersion,
        UpdatingVersion,
        LatestVersionAvailable
    }
}
