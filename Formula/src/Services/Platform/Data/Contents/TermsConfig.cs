namespace Formula.Services.Platform.Data.Contents
{
    /// <summary>
    /// Configuration of one set of terms.
    /// </summary>
    public class TermsConfig
    {
    }
}
