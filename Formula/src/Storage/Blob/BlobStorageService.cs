using System;
using System.IO;
using System.Net.Http;
using System.Threading.Tasks;

namespace Formula.Storage.Blob
{
    /// <summary>
    /// The storage server's blob upload: an object is PUT at {host}/{folder}/{name}, which is then its address.
    /// </summary>
    public class BlobStorageService : IBlobStorageService
    {
        private static readonly HttpClient _httpClient = new HttpClient();

        private readonly string _host;

        public BlobStorageService(string host)
        {
            _host = host.TrimEnd('/');
        }

        public async Task<string> UploadAsync(string folderName, string fileName, Stream content)
        {
            var address = $"{_host}/{Uri.EscapeDataString(folderName)}/{Uri.EscapeDataString(fileName)}";
            using (var response = await _httpClient.PutAsync(address, new StreamContent(content)).ConfigureAwait(false))
            {
                response.EnsureSuccessStatusCode();
            }

            return address;
        }
    }
}
