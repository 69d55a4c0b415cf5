namespace Formula.Services.Log.Models.Logis.Payloads
{
    /// <summary>
    /// Payload of the game install, update, recovery and uninstall logs.
    /// </summary>
    public class GameUpdatePayload : ILogisLogPayload
    {
        public LogisLogKeys Key { get; set; }
        public int UpdateMode { get; set; }
        public long UpdateGlobalVersion { get; set; }
        public long LocalGlobalVersion { get; set; }
        public bool ReInstall { get; set; }
        public int TinyUpdateMode { get; set; }
        public string DiskDriveBusType { get; set; }
        public string DiskDriveMediaType { get; set; }
        public string NetworkConnectedSpeed { get; set; }
        public string NetworkConnectedType { get; set; }
        public string UpdateServerAddress { get; set; }
        public string UpdateRequestType { get; set; }
        public string GameId { get; set; }
        public string AppGroupCode { get; set; }
        public string ErrorCode { get; set; }
        public string TotalDurationTime { get; set; }
        public int TotalFileCount { get; set; }
        public ulong TotalFileMergedBytes { get; set; }
        public ulong TotalDownloadBytes { get; set; }
        public string LogTrackers { get; set; }
        public double DownloadDurationTime { get; set; }
        public double DownloadSpeed { get; set; }
        public ulong PeakDownloadDeltaBytes { get; set; }
        public double TotalSpeed { get; set; }
        public string CurrentVersion { get; set; }
        public string RequiredVersion { get; set; }
        public string GameInstallPath { get; set; }
        public string GameIds { get; set; }
    }
}
