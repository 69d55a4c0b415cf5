/*
 * Downloads to a file path, into a folder under the URI's file name, or into memory.
 * DownloadService reports failure as false or null instead of throwing.
 */
namespace ZalvoMex.Services
{
    using System;
    using System.IO;
    using System.Threading.Tasks;

    public interface IDownloadService
    {
        Task<bool> DownloadFileAsync(string downloadUri, string installPath);

        Task<string> DownloadFileToDirectoryAsync(string downloadUri, string installDirectoryPath);

        Task<MemoryStream> DownloadFileToMemoryAsync(string downloadUri);

        Task<MemoryStream> DownloadFileToMemoryAsync(Uri downloadUri);
    }
}
