using Formula.Domain;
using Formula.Services.Platform.Data.Contents;
using ZalvoMex.Models;
using System.Threading.Tasks;

namespace ZalvoMex.Services
{
    /// <summary>
    /// Fetches launcher content: popups, banners, recommendations, tooltips, terms and domains.
    /// </summary>
    public interface IPurpleConsoleContentService
    {
        Task<AdvertisementInfo> GetAdvertisementPopupAsync();

        Task<TopBannerItem> GetTopBannerAsync();

        Task<RecommendGameCodeInfo> GetRecommendGamesAsync();

        /// <summary>
        /// A null language is the default when none is given.
        /// </summary>
        Task<SpecialTooltipItem> GetSpecialTooltipAsync(AppLanguage? appLanguage = null);

        Task<TermsConfig[]> GetTermsInfoAsync();

        Task<LauncherDomainContentInfo> GetLauncherDomainAsync();

        /// <summary>
        /// Any launcher content, by its id and key sets, in the locale given.
        /// </summary>
        Task<T> GetContentAsync<T>(string contentId, string keySets, Locale locale);
    }
}
