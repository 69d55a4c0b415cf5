using System.IO;

namespace Formula.Storage
{
    /// <summary>
    /// Keeps each key in a file of its own under the program's data folder.
    /// </summary>
    public class FileStorageService : IFileStorageService
    {
        private readonly string _directory;

        public FileStorageService(string directory)
        {
            _directory = directory;
        }

        public string Get(string key)
        {
            var path = GetPath(key);
            return File.Exists(path) ? File.ReadAllText(path) : null;
        }

        public void Set(string key, string value)
        {
            Directory.CreateDirectory(_directory);
            File.WriteAllText(GetPath(key), value);
        }

        private string GetPath(string key) => Path.Combine(_directory, key);
    }
}
