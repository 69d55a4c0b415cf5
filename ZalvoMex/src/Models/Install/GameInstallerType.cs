namespace ZalvoMex.Models.Install
{
    /// <summary>
    /// Which installer an install job runs.
    /// </summary>
    public enum GameInstallerType
    {
        SilentDownload,
    }
}
