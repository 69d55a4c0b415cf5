/*
 * What an update job does: update, check files, or download and install quietly.
 */
namespace ZalvoMex.Models {
    public enum UpdateMode {
        None = 0,
        Update = 1,
        CheckFiles = 2,
        SilentDownloadInstall = 3
    }
}
