namespace Formula.Services.Log.Models.Logis.Payloads
{
    /// <summary>
    /// Payload of the companion app (PurpleOn) and multi-account logs.
    /// </summary>
    public class PurpleOnPayload : ILogisLogPayload
    {
        public LogisLogKeys Key { get; set; }
        public bool IsProxyConnected { get; set; }
        public int? MultiAccountGameCount { get; set; }
        public string Assembly { get; set; }
        public string Method { get; set; }
        public string OuterMessage { get; set; }
        public string InnerExceptionMessage { get; set; }
        public string Type { get; set; }
        public string InnerExceptionType { get; set; }
        public string EnabledGameIdList { get; set; }
        public string SupportsGamePods { get; set; }
        public int? ProxyPort { get; set; }
        public string ProxyStartInfo { get; set; }
        public string GameId { get; set; }
        public int? MessageId { get; set; }
        public int? ControlType { get; set; }
        public string PurpleOnResult { get; set; }
        public string CurrentVersion { get; set; }
        public string UserId { get; set; }
    }
}
