namespace Formula.Services.Log.Models.Logis.Payloads
{
    /// <summary>
    /// Payload of the error report and crash logs.
    /// </summary>
    public class ErrorReportPayload : ILogisLogPayload
    {
        public LogisLogKeys Key { get; set; }
        public long UpdateErrorCode { get; set; }
        public string ExceptionMessage { get; set; }
        public string InnerException { get; set; }
        public string UpdateErrorMessage { get; set; }
        public string UpdateErrorGameIds { get; set; }
        public bool IsGameUpdateError { get; set; }
        public bool IsTeamsNotiSuccess { get; set; }
        public string TrackingId { get; set; }
        public string Type { get; set; }
        public string ObjectURL { get; set; }
        public string ErrorContents { get; set; }
        public string CallerMethodName { get; set; }
        public string ReportContent { get; set; }
        public string Assembly { get; set; }
        public string Method { get; set; }
        public string OuterMessage { get; set; }
        public string InnerExceptionMessage { get; set; }
        public string InnerExceptionType { get; set; }
    }
}
