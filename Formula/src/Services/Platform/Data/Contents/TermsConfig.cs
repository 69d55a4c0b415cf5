namespace Formula.Services.Platform.Data.Contents
{
    /// <summary>
    /// Configuration of one set of terms.
    /// </summary>
    public class TermsConfig
    {
        public long Id { get; set; }

        public TermsType TermsType { get; set; }
    }
}
