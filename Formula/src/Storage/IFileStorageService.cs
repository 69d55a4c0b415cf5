namespace Formula.Storage
{
    /// <summary>
    /// Stores the launcher's data in files.
    /// </summary>
    public interface IFileStorageService
    {
    }
}
