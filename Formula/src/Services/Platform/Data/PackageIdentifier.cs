namespace Formula.Services.Platform.Data
{
    /// <summary>
    /// Identifies a game package the user owns.
    /// </summary>
    public class PackageIdentifier
    {
    }
}
