using System.Net.Http;
using Formula.Services.Platform.Data;
using Formula.Services.Platform.Services;
using ZalvoMex.Context;

namespace ZalvoMex.Services
{
    /// <summary>
    /// PurpleConsoleContentService 클래스입니다.
    /// </summary>
    public sealed class PurpleConsoleContentService : IPurpleConsoleContentService
    {
        /// <summary>
        /// Path template: {0} is the content id, {1} the key sets, {2} the key set group.
        /// </summary>
        private const string ContentsUri = "/purple/v1.0/contents/purpleLauncher/{0}?key_sets={1}&key_set_group={2}";

        private const string AcceptLanguageHeader = "Accept-Language";

        /// <summary>
        /// Request timeout in seconds for content calls.
        /// </summary>
        private const int DefaultTimeoutSeconds = 5;

        private readonly ApiGate _apiGate;
    }
}
