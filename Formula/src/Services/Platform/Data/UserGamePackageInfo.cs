namespace Formula.Services.Platform.Data
{
    /// <summary>
    /// Game package the user holds for a game.
    /// </summary>
    public class UserGamePackageInfo
    {
        public string AppGroupCode { get; set; }

        public string PackageId { get; set; }
    }
}
