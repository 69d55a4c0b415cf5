namespace ZalvoMex.Handlers
{
    /// <summary>
    /// Opens addresses outside the launcher, in the system's browser.
    /// </summary>
    public interface IOpenBrowserHandler
    {
    }
}
