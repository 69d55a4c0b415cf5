namespace Formula.Data.Launcher
{
    /// <summary>
    /// Where the Lime gateway is and which API version it is asked for.
    /// </summary>
    public class LimeApiServiceInfo
    {
        public string Version { get; set; }

        /// <summary>
        /// Base address with its scheme, e.g. https://host/.
        /// </summary>
        public string HostWithProtocol { get; set; }
    }
}
