namespace ZalvoMex.Cef
{
    /// <summary>
    /// Defines the UI platform on which a <see cref="ChromiumWebBrowser"/> instance will be hosted.
    /// </summary>
    public enum BrowserPlatform
    {
        /// <summary>
        /// There is a WindowsFormsHost control on the visual tree.
        /// This is the preferred way to host the browser as of CefSharp 45.
        /// 레거시지만 CefSharp가 제안하는 방식
        /// </summary>
        Winform,

        /// <summary>
        /// The browser control will be added as the only root visual.
        /// </summary>
        Wpf
    }
}
