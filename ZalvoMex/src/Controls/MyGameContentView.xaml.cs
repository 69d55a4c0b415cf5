/*
 * Size tiers for a content view, with width constants that go with them: a window-width threshold
 * and a content width per tier. FourK has only a window width, and Min has only a content width.
 */
namespace ZalvoMex.Controls
{
    public enum MyGameContentSize
    {
        Min,
        Large,
        Giant,
        Jumbo,
        FourK,
    }

    internal static class MyGameLayout
    {
        #region Fields

        private const double FourKWindowWidth = 3840d;

        private const double JumboWindowWidth = 1922d;

        private const double GiantWindowWidth = 1442d;

        private const double LargeWindowWidth = 1282d;

        private const double JumboContentWidth = 1680d;

        private const double GiantContentWidth = 1192d;

        private const double LargeContentWidth = 1008d;

        private const double MinContentWidth = 888d;

        #endregion
    }
}
