namespace Formula.Services.Log.Models.Logis.Payloads
{
    /// <summary>
    /// Payload of the exception logs; the shared fields describe the exception, the rest its kind.
    /// </summary>
    public class ExceptionPayload : ILogisLogPayload
    {
        public LogisLogKeys Key { get; set; }
        public string Assembly { get; set; }
        public string Method { get; set; }
        public string OuterMessage { get; set; }
        public string InnerExceptionMessage { get; set; }
        public string Type { get; set; }
        public string InnerExceptionType { get; set; }
        public int NpErrorCode { get; set; }
        public string RequestBody { get; set; }
        public string ResponseBody { get; set; }
        public string RequestHeader { get; set; }
        public string ResponseHeader { get; set; }
        public string ErrorResult { get; set; }
        public string IpAddress { get; set; }
        public int RetryAttempt { get; set; }
        public int HttpStatusCode { get; set; }
        public string ResponseResult { get; set; }
        public string RequestUri { get; set; }
        public string RequestMethod { get; set; }
        public string TraceTag { get; set; }
        public string UsedSession { get; set; }
        public string SessionActionUserId { get; set; }
        public string HandlerType { get; set; }
        public int UpdateErrorCode { get; set; }
        public bool HasUpdateError { get; set; }
        public bool IsForce { get; set; }
        public string GameId { get; set; }
        public string UpdateErrorMessage { get; set; }
        public string ModuleExecuteOption { get; set; }
        public int ErrorCode { get; set; }
        public bool EnableTrackingLog { get; set; }
        public int SelfUpdateType { get; set; }
        public string TrackingId { get; set; }
        public string CurrentVersion { get; set; }
        public string TargetVersion { get; set; }
        public string DiskDriveBusType { get; set; }
        public string DiskDriveMediaType { get; set; }
        public string UpdateServerAddress { get; set; }
    }
}
