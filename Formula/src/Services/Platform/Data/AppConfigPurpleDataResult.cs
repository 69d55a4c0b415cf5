namespace Formula.Services.Platform.Data
{
    /// <summary>
    /// Purple custom fields of the app configuration.
    /// </summary>
    public class AppConfigPurpleDataResult
    {
        /// <summary>
        /// Whether the app is under maintenance now.
        /// </summary>
        public bool IsMaintenance { get; set; }

        /// <summary>
        /// The latest switch version of the launcher; null when none is set.
        /// </summary>
        public int? SwitchVersion { get; set; }

        /// <summary>
        /// The share of launchers, in percent (0 to 100), that the random draw switches to the switch version.
        /// </summary>
        public int SwitchRate { get; set; }
    }
}
