namespace Formula.Updaters.Events
{
    /// <summary>
    /// The native updater's callback an <see cref="UpdaterEventArgs"/> comes from.
    /// </summary>
    public enum UpdaterEventType
    {
        CheckLocalFile,
        UpdateTarget,
        UpdateMode,
        UpdateInfo,
        LevelInfo,
        DownloadFileName,
        DownloadByte,
        Progress,
        FileCheckProgress,
        CompletedLevel,
        JobState,
        Log,
        Error,
        Paused,
        Stopped,
        Finished,
        Closed,
    }
}
