/*
 * Plain mutable holder for an executable's path and its product and file version strings; each
 * property reads and writes its field directly, with no change notification or checks.
 */
namespace ZalvoMex.Models {
    /// <summary>
    /// Path and version strings of a game executable.
    /// </summary>
    public class GameExeFileInfo {
        private string _path;
        private string _productVersion;

        private string _fileVersion;

        public string Path
        {
            get => _path;
            set => _path = value;
        }

        public string ProductVersion
        {
            get => _productVersion;
            set => _productVersion = value;
        }

        public string FileVersion
        {
            get => _fileVersion;
            set => _fileVersion = value;
        }
    }
}
