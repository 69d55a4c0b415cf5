namespace Formula.Services.Platform.Data.Contents
{
    /// <summary>
    /// Configuration of one set of terms: its package code and the address of its document, with the
    /// document's hash (SHA-256, hex).
    /// </summary>
    public class TermsConfig
    {
        public long Id { get; set; }

        public TermsType TermsType { get; set; }

        public string PackageCode { get; set; }

        public string DocumentUrl { get; set; }

        public string Hash { get; set; }
    }
}
