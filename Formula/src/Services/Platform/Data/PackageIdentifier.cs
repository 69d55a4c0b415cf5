namespace Formula.Services.Platform.Data
{
    /// <summary>
    /// Identifies a game package the user owns.
    /// </summary>
    public class PackageIdentifier
    {
        public string AppGroupCode { get; set; }

        public string PackageId { get; set; }
    }
}
