using System.Collections.Generic;
using System.Threading.Tasks;

using Formula.Domain;
using Formula.Services.Log.Handlers;
using Formula.Services.Platform;
using Formula.Services.Platform.Data;
using Formula.Services.Platform.Data.Contents;
using ZalvoMex.Core.DataAccess.Contents;
using ZalvoMex.Core.Domain;
using ZalvoMex.Core.Enums;
using ZalvoMex.Core.Managers;
using ZalvoMex.Managers;
using ZalvoMex.Models;
using ZalvoMex.Services.Setting;

namespace ZalvoMex.Services
{
    /// <summary> 컨텐츠 관련 서비스 인터페이스 </summary>
    public interface INcContentService
    {
        /// <summary>
        /// Contract for content settings loaded asynchronously: navigation menu, domain, banners,
        /// region, ads, pods and tooltips.
        /// </summary>
        Task<NavigationBarMenuConfig> GetPurpleNavBarMenuConfigAsync();
        Task<DomainConfig> GetDomainConfigAsync();
        Task<TopBannerItem> GetTopBannerItemAsync();
        /// <summary>
        /// The result maps a string key to a locale-to-locale mapping; RegionSettingService stores
        /// this shape.
        /// </summary>
        Task<Dictionary<string, Dictionary<Locale, Locale>>> GetContentRegionSettingAsync();
        Task<AdvertisementInfo> GetAdvertisementPopupAsync(AdvertisementKinds advertisementKinds);
        Task<RecommendGamePodConfig> GetRecommendGamePodConfigAsync();
        Task<SpecialTooltipContentInfo> GetSpecialTooltipInfoAsync();
    }

    public partial class NcContentService : INcContentService
    {
        /// <summary>
        /// Default timeout for content requests, in seconds.
        /// </summary>
        private const int DefaultTimeoutSeconds = 5;

        private readonly IAppServiceContainer _appServiceContainer;
        private readonly ILogHandler _logHandler;
        /// <summary>
        /// Region settings are read through this service, so its dictionary must be loaded before
        /// locales are resolved.
        /// </summary>
        private readonly IRegionSettingService _regionSettingService;
    }
}
