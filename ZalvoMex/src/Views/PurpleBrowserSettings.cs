namespace ZalvoMex.Views
{
    /// <summary>
    /// The browser settings a web view is given (GeneralWebView, MainWebView). The files name
    /// no member of it.
    /// </summary>
    public class PurpleBrowserSettings
    {
    }
}
