namespace Formula.Services.Log.Models.Logis.Payloads
{
    /// <summary>
    /// Payload of the main window and web logs.
    /// </summary>
    public class MainPayload : ILogisLogPayload
    {
        public LogisLogKeys Key { get; set; }
        public string MimeType { get; set; }
        public string Uri { get; set; }
        public string Reason { get; set; }
        public int? HttpStatusCode { get; set; }
        public bool TerminalServerSession { get; set; }
        public bool UseDisableAccelerationGpu { get; set; }
        public string ProcessRenderMode { get; set; }
        public string RenderTier { get; set; }
        public string Method { get; set; }
        public string Owner { get; set; }
        public string SecurityProtocol { get; set; }
        public string StatusCode { get; set; }
        public string PreviousSecurityProtocols { get; set; }
        public string SharedMemoryData { get; set; }
        public string GameArgsCommandLine { get; set; }
        public string Content { get; set; }
    }
}
