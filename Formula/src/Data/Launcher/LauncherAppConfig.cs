namespace Formula.Data.Launcher
{
    /// <summary>
    /// Application configuration of the launcher.
    /// </summary>
    public class LauncherAppConfig
    {
        /// <summary>
        /// Base address of the Logis log server, with its scheme.
        /// </summary>
        public string LogisHost { get; set; }

        /// <summary>
        /// Publisher name the log server is told.
        /// </summary>
        public string PublisherName { get; set; }

        /// <summary>
        /// Base address of the platform's API gate, with its scheme.
        /// </summary>
        public string ApiGateHost { get; set; }

        /// <summary>
        /// Base address of the platform's CLI gate, with its scheme.
        /// </summary>
        public string CliGateHost { get; set; }

        /// <summary>
        /// The Lime push gateway the mobile push handler logs in to.
        /// </summary>
        public LimeApiServiceInfo LimeApiServiceInfo { get; set; }

        /// <summary>
        /// Where the latency measurements go (InstrumentationKey=...;IngestionEndpoint=...).
        /// </summary>
        public string AppInsightsConnectionString { get; set; }

        /// <summary>
        /// Base address of the launcher's web pages (home, games, store), with its scheme.
        /// </summary>
        public string WebHost { get; set; }

        /// <summary>
        /// Base address of the storage server that error reports' attachments are uploaded to, with its scheme.
        /// </summary>
        public string StorageHost { get; set; }

        /// <summary>
        /// Base address of the games' update server (the patch server), with its scheme.
        /// </summary>
        public string GameUpdateHost { get; set; }

        /// <summary>
        /// The company id the games' update server knows the games under.
        /// </summary>
        public uint GameUpdateCompanyId { get; set; }
    }
}
