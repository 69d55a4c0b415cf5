/*
 * Screen defaults: position 0 and 96 DPI, the standard Windows baseline.
 */
namespace ZalvoMex.Extensions
{
    public static class ScreenExtension
    {
        private const int DefaultPosition = 0;

        private const double DefaultDpi = 96d;
    }
}
