namespace Formula.Updaters.Data
{
    /// <summary>
    /// Install package of a game.
    /// </summary>
    public class InstallPackageInfo
    {
        public string FullDownloadUrl { get; set; }

        public uint FullDownloadType { get; set; }

        public string FullDownloadSize { get; set; }

        public string FullDownloadVersion { get; set; }
    }
}
