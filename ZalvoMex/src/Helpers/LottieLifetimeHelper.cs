/*
 * Keeps one static flag, _registered, which is false until code sets it.
 */
namespace ZalvoMex.Helpers
{
    public static class LottieLifetimeHelper
    {
        private static bool _registered;
    }
}
