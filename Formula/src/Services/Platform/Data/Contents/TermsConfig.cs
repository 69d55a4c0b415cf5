namespace Formula.Services.Platform.Data.Contents
{
    /// <summary>
    /// Configuration of one set of terms.
    /// </summary>
    public class TermsConfig
    {
        /// <summary>
        /// The id the platform records the user's consent under.
        /// </summary>
        public string Id { get; set; }
    }
}
