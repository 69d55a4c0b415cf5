/*
 * The stages of getting the EULA: loading, three kinds of failure, and loaded.
 */
namespace ZalvoMex.Models {
    public enum EulaStatus {
        Loading,
        GetInfoFailure,
        DownloadFailure,
        ConsentFailure,
        Loaded
    }
}
