namespace Formula.Agents.Models
{
    /// <summary>
    /// Parameters for running a PurpleBox module through the agent.
    /// </summary>
    public class PurpleBoxParameter
    {
        public string Token { get; set; }

        public string PurpleBoxCode { get; set; }

        public string ServiceNetwork { get; set; }

        public string DeviceId { get; set; }

        public string Language { get; set; }

        public string CountryCode { get; set; }

        public bool IsLogin { get; set; }

        /// <summary>
        /// False runs the box without showing it.
        /// </summary>
        public bool Show { get; set; } = true;

        /// <summary>
        /// Seconds the agent waits for the box to come up.
        /// </summary>
        public int Delay { get; set; } = 30;

        public string Message { get; set; } = string.Empty;
    }
}
