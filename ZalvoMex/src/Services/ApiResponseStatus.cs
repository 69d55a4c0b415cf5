/*
 * Kinds of outcome an API response can have.
 */
namespace ZalvoMex.Services
{
    public enum ApiResponseStatus
    {
        Success,
        SuccessByDesign,
        Failure,
        Fallback,
        Cache,
    }
}
