/*
 * Holds a localization file's path and its MD5 hash.
 */
namespace ZalvoMex.Models {
    public class LocalizationFileInfo {
        private string _path;
        private string _md5;
    }
}
