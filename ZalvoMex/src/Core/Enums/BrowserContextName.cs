/*
 * Two context names, each set in the static constructor to its field's own name: Home and Popup.
 */
namespace ZalvoMex.Core.Enums
{
    public static class BrowserContextName
    {
        public static readonly string Home;

        public static readonly string Popup;

        static BrowserContextName()
        {
            Home = nameof(Home);
            Popup = nameof(Popup);
        }
    }
}
