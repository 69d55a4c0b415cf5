namespace Formula.Updaters.Data
{
    /// <summary>
    /// Service information of a game that the update server gives.
    /// </summary>
    public class CompanyServiceInfo
    {
        /// <summary>
        /// False when the server could not be asked; <see cref="Message"/> then says why.
        /// </summary>
        public bool Success { get; set; }

        public string Message { get; set; }

        public uint GlobalVersion { get; set; }

        public uint ForwardVersion { get; set; }

        public uint UpdateMethodCode { get; set; }

        public string PostPageUrl { get; set; }

        public GameExecutionInfo ExecutionInfo { get; set; }

        public InstallPackageInfo InstallPackageInfo { get; set; }
    }
}
