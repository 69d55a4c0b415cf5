namespace Formula.Services.Log.Models.Logis.Payloads
{
    /// <summary>
    /// Payload of the API gateway logs (fallbacks, session recovery, retries).
    /// </summary>
    public class ApiGatePayload : ILogisLogPayload
    {
        public LogisLogKeys Key { get; set; }
        public string LastUpdated { get; set; }
        public string LoadFallbackKey { get; set; }
        public long Error { get; set; }
        public string SessionActionUserId { get; set; }
        public bool IsSuccess { get; set; }
        public string RecoverSessionResult { get; set; }
        public string LastApiUri { get; set; }
        public string LastApiParameters { get; set; }
        public bool RetryResult { get; set; }
        public string Method { get; set; }
        public string Owner { get; set; }
        public string Uri { get; set; }
        public string RetryReason { get; set; }
    }
}
