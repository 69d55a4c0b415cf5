/*
 * Holds the "UpdateKey_" prefix for keys in file storage.
 */
namespace ZalvoMex.Extensions
{
    public static class FileStorageExtensions
    {
        private const string UpdateKeyPrefix = "UpdateKey_";
    }
}
