/*
 * Fetches the launcher's content items from the console contents endpoint through the API gate,
 * each deserialized into its own type. Every named getter goes through the private overload, which
 * uses the content id as its key set and picks a locale. The public overload formats the request
 * path and applies a five-second timeout.
 */
using System;
using System.Globalization;
using System.Net.Http;
using System.Threading.Tasks;
using Formula.Domain;
using Formula.Services.Platform.Data;
using Formula.Services.Platform.Data.Contents;
using Formula.Services.Platform.Services;
using ZalvoMex.Models;

namespace ZalvoMex.Services
{
    /// <summary>
    /// PurpleConsoleContentService 클래스입니다.
    /// </summary>
    public sealed class PurpleConsoleContentService : IPurpleConsoleContentService
    {
        /// <summary>
        /// Path template: {0} is the content id, {1} the key sets and {2} the key set group.
        /// Example: the top banner becomes
        /// /purple/v1.0/contents/purpleLauncher/topBanner?key_sets=topBanner&amp;key_set_group=launcher.
        /// </summary>
        private const string ContentsUri = "/purple/v1.0/contents/purpleLauncher/{0}?key_sets={1}&key_set_group={2}";

        private const string AcceptLanguageHeader = "Accept-Language";

        /// <summary>
        /// Timeout for each content request in seconds, passed to the gate as a TimeSpan.
        /// </summary>
        private const int DefaultTimeoutSeconds = 5;

        /// <summary>
        /// The launcher's contents: each is asked for with its id as its key set, in the launcher's key set group.
        /// </summary>
        private const string KeySetGroup = "launcher";
        private const string AdvertisementPopupId = "advertisementPopup";
        private const string TopBannerId = "topBanner";
        private const string RecommendGamesId = "recommendGames";
        private const string SpecialTooltipId = "specialTooltip";
        private const string TermsInfoId = "terms";
        private const string LauncherDomainId = "launcherDomain";

        private readonly ApiGate _apiGate;

        public PurpleConsoleContentService(ApiGate apiGate)
        {
            _apiGate = apiGate;
        }

        public Task<AdvertisementInfo> GetAdvertisementPopupAsync() => GetContentAsync<AdvertisementInfo>(AdvertisementPopupId);

        public Task<TopBannerItem> GetTopBannerAsync() => GetContentAsync<TopBannerItem>(TopBannerId);

        public Task<RecommendGameCodeInfo> GetRecommendGamesAsync() => GetContentAsync<RecommendGameCodeInfo>(RecommendGamesId);

        /// <summary>
        /// Only the tooltip can ask for a given language; the other getters always use the UI
        /// culture.
        /// </summary>
        public Task<SpecialTooltipItem> GetSpecialTooltipAsync(AppLanguage? appLanguage = null) => GetContentAsync<SpecialTooltipItem>(SpecialTooltipId, appLanguage?.ToString());

        public Task<TermsConfig[]> GetTermsInfoAsync() => GetContentAsync<TermsConfig[]>(TermsInfoId);

        public Task<LauncherDomainContentInfo> GetLauncherDomainAsync() => GetContentAsync<LauncherDomainContentInfo>(LauncherDomainId);

        /// <summary>
        /// The key set group is always the launcher's, and the locale's name is handed to the gate
        /// together with the formatted path.
        /// </summary>
        public Task<T> GetContentAsync<T>(string contentId, string keySets, Locale locale) =>
            _apiGate.GetContentAsync<T>(string.Format(ContentsUri, contentId, keySets, KeySetGroup), locale.Name, TimeSpan.FromSeconds(DefaultTimeoutSeconds));

        /// <summary>
        /// Without a language, the content comes in the language of the launcher's UI.
        /// </summary>
        private Task<T> GetContentAsync<T>(string contentId, string language = null) =>
            GetContentAsync<T>(contentId, contentId, new Locale(language ?? CultureInfo.CurrentUICulture.Name));
    }
}
