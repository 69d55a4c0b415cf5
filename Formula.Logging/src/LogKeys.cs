namespace Formula.Logging
{
    /// <summary>
    /// Names of the logged events: the log line tag and the page view name.
    /// </summary>
    public static class LogKeys
    {
        public const string Latency = "Latency";
        public const string LatencyError = "LatencyError";
    }
}
