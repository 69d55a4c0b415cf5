/*
 * Downloads files over HTTP, either to a path on disk or into memory, with one HttpClient shared
 * by every instance. Failure is logged and reported by returning false or null instead of
 * throwing.
 */
namespace ZalvoMex.Services
{
    using System;
    using System.IO;
    using System.Net.Http;
    using System.Threading.Tasks;

    using Formula.Services.Log.Handlers;

    public class DownloadService : IDownloadService
    {
        private const int DefaultTimeout = 30;

        /// <summary>
        /// Static, so all instances share its connections and its 30-second request timeout.
        /// </summary>
        private static readonly HttpClient _httpClient = new HttpClient { Timeout = TimeSpan.FromSeconds(DefaultTimeout) };

        private readonly ILogHandler _logHandler;

        public DownloadService(ILogHandler logHandler)
        {
            _logHandler = logHandler;
        }

        /// <summary>
        /// False when the download fails; a file left half written is deleted.
        /// </summary>
        public async Task<bool> DownloadFileAsync(string downloadUri, string installPath)
        {
            try
            {
                // Creates the target's folder first; an existing folder is left as it is.
                Directory.CreateDirectory(Path.GetDirectoryName(Path.GetFullPath(installPath)));
                // ResponseHeadersRead returns once the headers arrive, so the body streams to the
                // file instead of being buffered in memory.
                using (var response = await _httpClient.GetAsync(downloadUri, HttpCompletionOption.ResponseHeadersRead).ConfigureAwait(false))
                {
                    // An error status throws into the catch below, which returns false.
                    response.EnsureSuccessStatusCode();
                    using (var file = File.Create(installPath))
                    {
                        await response.Content.CopyToAsync(file).ConfigureAwait(false);
                    }
                }

                return true;
            }
            catch (Exception e)
            {
                _logHandler.WriteError($"[DownloadService] {downloadUri} to {installPath}: {e.Message}");
                if (File.Exists(installPath))
                {
                    File.Delete(installPath);
                }

                return false;
            }
        }

        /// <summary>
        /// The file keeps the name the URI ends with; returns its path, or null when the download fails.
        /// </summary>
        public async Task<string> DownloadFileToDirectoryAsync(string downloadUri, string installDirectoryPath)
        {
            // A URI whose path is /files/My%20Game.zip, with or without a query, gives the file
            // name My Game.zip. A malformed or relative URI throws here, before any download and
            // outside the catch.
            var installPath = Path.Combine(installDirectoryPath, Path.GetFileName(Uri.UnescapeDataString(new Uri(downloadUri).AbsolutePath)));
            return await DownloadFileAsync(downloadUri, installPath).ConfigureAwait(false) ? installPath : null;
        }

        public Task<MemoryStream> DownloadFileToMemoryAsync(string downloadUri)
        {
            return DownloadFileToMemoryAsync(new Uri(downloadUri));
        }

        /// <summary>
        /// The stream stands at its start; null when the download fails.
        /// </summary>
        public async Task<MemoryStream> DownloadFileToMemoryAsync(Uri downloadUri)
        {
            try
            {
                // The whole body is read into an array, and the stream over it starts at position
                // zero.
                return new MemoryStream(await _httpClient.GetByteArrayAsync(downloadUri).ConfigureAwait(false));
            }
            catch (Exception e)
            {
                _logHandler.WriteError($"[DownloadService] {downloadUri}: {e.Message}");
                return null;
            }
        }
    }
}
