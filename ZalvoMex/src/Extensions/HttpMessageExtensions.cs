/*
 * Names of the Content-Disposition header and its filename parameter.
 */
namespace ZalvoMex.Extensions
{
    public static class HttpMessageExtensions
    {
        private const string FileContentDisposition = "Content-Disposition";

        private const string FileNameKey = "filename";
    }
}
