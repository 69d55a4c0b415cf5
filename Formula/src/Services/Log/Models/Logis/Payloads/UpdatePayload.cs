namespace Formula.Services.Log.Models.Logis.Payloads
{
    /// <summary>
    /// Payload of the launcher self-update logs.
    /// </summary>
    public class UpdatePayload : ILogisLogPayload
    {
        public LogisLogKeys Key { get; set; }
        public string GameId { get; set; }
        public int? SelfUpdateType { get; set; }
        public string CurrentVersion { get; set; }
        public string TargetVersion { get; set; }
        public int? UpdateVersion { get; set; }
        public string Activity { get; set; }
        public int? ProgressValue { get; set; }
        public string SelfUpdateStatus { get; set; }
        public string TotalSeconds { get; set; }
    }
}
