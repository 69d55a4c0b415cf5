namespace Formula.Updaters.Data
{
    /// <summary>
    /// Error of an update, as the native updater reports its code.
    /// </summary>
    public enum UpdateError
    {
        None = 0,
        ConnectionFailed = 1,
        ServiceInfoFailed = 2,
        ManifestFailed = 3,
        DownloadFailed = 4,
        WriteFailed = 5,
        FileHashMismatch = 6,
        NoFullDownload = 7,
    }
}
