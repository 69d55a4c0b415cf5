namespace Formula.Services.Platform.Data
{
    /// <summary>
    /// Game package the user holds for a game.
    /// </summary>
    public class UserGamePackageInfo
    {
    }
}
