namespace ZalvoMex.Common.Shared
{
    using System.IO;

    using Newtonsoft.Json;

    /// <summary>
    /// Reads JSON configuration files of a folder.
    /// </summary>
    public class FileConfigReader
    {
        private readonly string _directory;

        public FileConfigReader(string directory)
        {
            _directory = directory;
        }

        public T Read<T>(string fileName)
        {
            return JsonConvert.DeserializeObject<T>(File.ReadAllText(Path.Combine(_directory, fileName)));
        }
    }
}
