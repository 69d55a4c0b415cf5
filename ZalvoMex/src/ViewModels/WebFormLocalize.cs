namespace ZalvoMex.ViewModels
{
    /// <summary>
    /// The web form's texts. The files hold no translation of them: English only.
    /// </summary>
    internal static class WebFormLocalize
    {
        public const string CenterOpenCountdownMessage = "The page opens in the center of the screen in {0} seconds.";
    }
}
