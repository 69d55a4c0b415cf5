namespace ZalvoMex.Models {
    /// <summary>
    /// Path and version strings of a game executable.
    /// </summary>
    public class GameExeFileInfo {
        private string _path;
        private string _productVersion;

        private string _fileVersion;
    }
}
