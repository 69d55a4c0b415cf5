/*
 * A static class holding one constant, the URI parameter key "pfrm".
 */
namespace ZalvoMex.Extensions
{
    public static class UriExtension
    {
        private const string LogDParamKey = "pfrm";
    }
}
