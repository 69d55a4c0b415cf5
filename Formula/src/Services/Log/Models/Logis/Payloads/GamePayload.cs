namespace Formula.Services.Log.Models.Logis.Payloads
{
    /// <summary>
    /// Payload of the game run, sub-user and play logs.
    /// </summary>
    public class GamePayload : ILogisLogPayload
    {
        public LogisLogKeys Key { get; set; }
        public int BinaryType { get; set; }
        public string GameId { get; set; }
        public string ActionUserId { get; set; }
        public string AppGroupCode { get; set; }
        public int PlayCount { get; set; }
        public int UserAge { get; set; }
        public string OsVersion { get; set; }
        public string OsName { get; set; }
        public string UserCountryCode { get; set; }
        public string UserProfileState { get; set; }
        public bool HasAccount { get; set; }
        public bool IsConnected { get; set; }
        public bool IsRunningAgent { get; set; }
        public string Port { get; set; }
        public string UserId { get; set; }
        public string Uri { get; set; }
        public string FileSize { get; set; }
        public string Error { get; set; }
        public string FilePath { get; set; }
        public bool IsMain { get; set; }
        public bool IsComplete { get; set; }
        public string PreviousDeficientPolicy { get; set; }
        public string LaterDeficientPolicy { get; set; }
        public bool IsKorean { get; set; }
        public bool IsValidUserProfile { get; set; }
        public string GamePolicyType { get; set; }
        public string UserProfileApiResult { get; set; }
        public bool IsShow { get; set; }
        public string Occurred { get; set; }
        public string PlayId { get; set; }
        public string PlayData { get; set; }
        public string NewPlayData { get; set; }
        public string ExecutionStatus { get; set; }
        public int ExitCode { get; set; }
        public string ExecutorPath { get; set; }
        public string RequireBinaryType { get; set; }
        public string RequireVersion { get; set; }
        public bool UseInGameOverlay { get; set; }
        public bool UsePurpleZone { get; set; }
        public string AgentCommandLine { get; set; }
        public string OverlayPath { get; set; }
        public string ProcessArguments { get; set; }
    }
}
