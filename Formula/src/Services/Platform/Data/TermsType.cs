namespace Formula.Services.Platform.Data
{
    /// <summary>
    /// Kind of terms the user consents to.
    /// </summary>
    public enum TermsType
    {
        PcPackageGame,
    }
}
