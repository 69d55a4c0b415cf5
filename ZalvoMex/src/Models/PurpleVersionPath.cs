/*
 * Holds a path and its diff path for a version.
 */
namespace ZalvoMex.Models {
    public class PurpleVersionPath {
        private readonly string _path;
        private readonly string _diffPath;
    }
}
