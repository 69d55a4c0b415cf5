namespace Formula.Storage
{
    /// <summary>
    /// Stores the launcher's data in files.
    /// </summary>
    public interface IFileStorageService
    {
        /// <summary>
        /// The text stored under the key, or null when nothing is.
        /// </summary>
        string Get(string key);

        void Set(string key, string value);
    }
}
