/*
 * Fetches launcher content documents through the app service container's
 * PurpleConsoleContentService. Most getters go through GetAsync, which asks IRegionSettingService
 * for a locale by content id and bounds the wait with DefaultTimeoutSeconds.
 * GetContentRegionSettingAsync is the one call that fills IRegionSettingService. Until it has run,
 * every fetch uses the UI culture's own locale, and only afterwards do the mapped locales apply.
 * The top banner goes straight to the content service.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

using Formula.Core.Extensions;
using Formula.Domain;
using Formula.Services.Log.Handlers;
using Formula.Services.Platform;
using Formula.Services.Platform.Data;
using Formula.Services.Platform.Data.Contents;
using ZalvoMex.Core.DataAccess.Contents;
using ZalvoMex.Core.Enums;
using ZalvoMex.Managers;
using ZalvoMex.Models;

namespace ZalvoMex.Services
{
    /// <summary> 컨텐츠 관련 서비스 인터페이스 </summary>
    public interface INcContentService
    {
        Task<NavigationBarMenuConfig> GetPurpleNavBarMenuConfigAsync();
        Task<DomainConfig> GetDomainConfigAsync();
        Task<TopBannerItem> GetTopBannerItemAsync();
        /// <summary>
        /// The outer key is a config URI and the inner map goes from launcher locale to content
        /// locale. The call also hands the result to the region settings.
        /// </summary>
        Task<Dictionary<string, Dictionary<Locale, Locale>>> GetContentRegionSettingAsync();
        Task<AdvertisementInfo> GetAdvertisementPopupAsync(AdvertisementKinds advertisementKinds);
        Task<RecommendGamePodConfig> GetRecommendGamePodConfigAsync();
        Task<SpecialTooltipContentInfo> GetSpecialTooltipInfoAsync();
    }

    /// <summary>
    /// The launcher content through the signed-in user's PurpleConsoleContentService, each content in the locale that
    /// the region settings give for its id.
    /// </summary>
    public partial class NcContentService : INcContentService
    {
        /// <summary>
        /// The bound passed to WithTimeout on every GetAsync call, five seconds for each fetch
        /// separately.
        /// </summary>
        private const int DefaultTimeoutSeconds = 5;

        /// <summary>
        /// Ids of the contents that only this service asks for; the others are PurpleConsoleContentService's.
        /// </summary>
        private const string NavigationBarMenuId = "navigationBarMenu";
        private const string RegionSettingId = "regionSetting";
        private const string LauncherDomainId = "launcherDomain";
        private const string AdvertisementPopupId = "advertisementPopup";
        private const string RecommendGamesId = "recommendGames";
        private const string SpecialTooltipId = "specialTooltip";

        /// <summary>
        /// PurpleConsoleContentService is read from here on every call rather than kept in a field.
        /// </summary>
        private readonly IAppServiceContainer _appServiceContainer;
        private readonly ILogHandler _logHandler;
        private readonly IRegionSettingService _regionSettingService;

        public NcContentService(IAppServiceContainer appServiceContainer, ILogHandler logHandler, IRegionSettingService regionSettingService)
        {
            _appServiceContainer = appServiceContainer;
            _logHandler = logHandler;
            _regionSettingService = regionSettingService;
        }

        public Task<NavigationBarMenuConfig> GetPurpleNavBarMenuConfigAsync() => GetAsync<NavigationBarMenuConfig>(NavigationBarMenuId);

        public Task<DomainConfig> GetDomainConfigAsync() => GetAsync<DomainConfig>(LauncherDomainId);

        /// <summary>
        /// Unlike the other getters, this one skips GetAsync, so it gets no region locale, no
        /// timeout and no debug log.
        /// </summary>
        public Task<TopBannerItem> GetTopBannerItemAsync() => _appServiceContainer.PurpleConsoleContentService.GetTopBannerAsync();

        /// <summary>
        /// The settings come as config URI to launcher locale to content locale, and are handed to the region settings.
        /// </summary>
        public async Task<Dictionary<string, Dictionary<Locale, Locale>>> GetContentRegionSettingAsync()
        {
            // The region setting itself is fetched in the locale that the current dictionary
            // gives, which on the first call is the UI culture's.
            var settings = await GetAsync<Dictionary<string, Dictionary<string, string>>>(RegionSettingId);
            // Each string pair becomes a Locale pair. A null result makes ToDictionary throw, so
            // the stored dictionary is left unchanged.
            var dictionary = settings.ToDictionary(x => x.Key, x => x.Value.ToDictionary(y => new Locale(y.Key), y => new Locale(y.Value)));
            // Replaces the whole dictionary, and later GetAsync calls pick their locales from it.
            _regionSettingService.UpdateDictionary(dictionary);
            return dictionary;
        }

        /// <summary>
        /// The kind of advertisement is the key set of the popup content.
        /// </summary>
        public Task<AdvertisementInfo> GetAdvertisementPopupAsync(AdvertisementKinds advertisementKinds) =>
            GetAsync<AdvertisementInfo>(AdvertisementPopupId, advertisementKinds.ToString());

        public Task<RecommendGamePodConfig> GetRecommendGamePodConfigAsync() => GetAsync<RecommendGamePodConfig>(RecommendGamesId);

        public Task<SpecialTooltipContentInfo> GetSpecialTooltipInfoAsync() => GetAsync<SpecialTooltipContentInfo>(SpecialTooltipId);

        /// <summary>
        /// keySets defaults to the content id, so every caller except the advertisement popup asks
        /// with the id as its key set.
        /// </summary>
        private async Task<T> GetAsync<T>(string contentId, string keySets = null)
        {
            // The request is started once and kept, so the timeout wait and the final await both
            // refer to the same fetch.
            var task = _appServiceContainer.PurpleConsoleContentService.GetContentAsync<T>(contentId, keySets ?? contentId, _regionSettingService.GetLocale(contentId));
            // The wait is bounded here; if WithTimeout throws, the debug log and the result are
            // skipped.
            await task.WithTimeout(TimeSpan.FromSeconds(DefaultTimeoutSeconds));
            _logHandler.Debug($"[{nameof(NcContentService)}] {contentId}");
            // Gives the value of the same task that was awaited above, or rethrows its exception.
            return await task;
        }
    }
}
