namespace Formula.Services.Log.Models.Logis.Payloads
{
    /// <summary>
    /// Payload of the launcher start-up logs (options, proxy, splash, traffic balancer).
    /// </summary>
    public class ActivePayload : ILogisLogPayload
    {
        public LogisLogKeys Key { get; set; }
        public string CommandLineArgs { get; set; }
        public bool NeedProxyReset { get; set; }
        public string AccessType { get; set; }
        public string ProxyAddress { get; set; }
        public string ProxyByPass { get; set; }
        public string TrackingId { get; set; }
        public string ObjectURL { get; set; }
        public string InstallerType { get; set; }
        public int Order { get; set; }
        public int TotalNum { get; set; }
        public double EstimatedTimeSeconds { get; set; }
        public double WaitingDurationSeconds { get; set; }
    }
}
