namespace ZalvoMex.Core.DataAccess.Contents
{
    /// <summary>
    /// Domains of the launcher, as the launcher content gives them.
    /// </summary>
    public class DomainConfig
    {
    }
}
