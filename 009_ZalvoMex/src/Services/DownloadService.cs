namespace ZalvoMex.Services
{
    using System.Net.Http;

    using Formula.Services.Log.Logging;
    using Formula.Services.Log.Handlers;

    using ZalvoMex.Core.Extensions;

    /// <summary>
    /// One static HttpClient shared by every instance so connections are reused.
    /// </summary>
    public class DownloadService : IDownloadService
    {
        /// <summary>
        /// Request timeout in seconds.
        /// </summary>
        private const int DefaultTimeout = 30;

        private static readonly HttpClient _httpClient;

        private readonly ILogHandler _logHandler;
    }
}
