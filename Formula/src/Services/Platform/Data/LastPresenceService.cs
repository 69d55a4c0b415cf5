namespace Formula.Services.Platform.Data
{
    /// <summary>
    /// A service the user was last present in.
    /// </summary>
    public class LastPresenceService
    {
        public string ServiceCode { get; set; }

        public System.DateTime LastPresenceTime { get; set; }
    }
}
