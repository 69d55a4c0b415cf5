using System.IO;
using System.Threading.Tasks;

namespace Formula.Storage.Blob
{
    /// <summary>
    /// Uploads files to the storage server as objects in folders.
    /// </summary>
    public interface IBlobStorageService
    {
        /// <summary>
        /// Puts the content as an object named fileName in the folder; returns the object's address.
        /// </summary>
        Task<string> UploadAsync(string folderName, string fileName, Stream content);
    }
}
