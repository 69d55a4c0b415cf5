namespace Formula.Services.Platform.Data.Contents
{
    /// <summary>
    /// Domains the launcher uses for its content.
    /// </summary>
    public class LauncherDomainContentInfo
    {
    }
}
