/*
 * A three-valued flag in which Error stands beside False and True.
 */
namespace ZalvoMex.Core.Enums
{
    public enum IsInternetCafe
    {
        False,
        True,
        Error,
    }
}
