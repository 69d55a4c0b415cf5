namespace Formula.Services.Log.Models.Logis.Payloads
{
    /// <summary>
    /// Payload of the error logs (back-off, file storage, MAC address, maintenance).
    /// </summary>
    public class ErrorPayload : ILogisLogPayload
    {
        public LogisLogKeys Key { get; set; }
        public string BackOffResult { get; set; }
        public string ObjectURL { get; set; }
        public string TrackingId { get; set; }
        public string MethodName { get; set; }
        public string Message { get; set; }
        public bool IsNetworkInterface { get; set; }
        public bool IsPhysicalAddress { get; set; }
        public string InnerException { get; set; }
        public string GameId { get; set; }
        public string Error { get; set; }
        public string UserId { get; set; }
        public string AppConfigType { get; set; }
        public string AppId { get; set; }
    }
}
