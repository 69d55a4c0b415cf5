/*
 * Decides which service region the splash uses and switches between regions. The region is read
 * from the app configuration under the Country key and accepted only if it is in the supported
 * list; otherwise World is used. Switching saves the new region and navigates to its splash. Two
 * static lists drive this: one decides which regions are accepted, and the other sets the order in
 * which they are listed.
 */
using System;
using System.Windows;
using Formula.Core;
using Formula.View.Core;
using JetBrains.Annotations;
using ZalvoMex.Services.SignIn;
using Formula.Data.Models;
using System.Collections.Generic;
using System.Linq;

namespace ZalvoMex.Services
{
    /// <summary>
    /// SplashRouter 클래스입니다.
    /// </summary>
    [UsedImplicitly]
    public sealed class SplashRouter : ISplashRouter
    {
        #region Static Fields and Constants

        /// <summary>
        /// Sets display order only. Korea, China, Net, Spain, Portugal, MiddleEast and CorpEn are
        /// listed here but not accepted, so they never appear. The resulting list starts with
        /// India, Japan, Taiwan, Format, NorthAmerica, EuropeFrance, EuropeGermany, Asia and
        /// GlobalStatistics. The rest follow in their accepted-list order, because OrderBy is
        /// stable.
        /// </summary>
        private static readonly IReadOnlyList<ServiceRegionType> _countryDisplayOrder = new[]
        {
            ServiceRegionType.Korea,
            ServiceRegionType.India,
            ServiceRegionType.Japan,
            ServiceRegionType.China,
            ServiceRegionType.Taiwan,
            ServiceRegionType.Format,
            ServiceRegionType.Net,
            ServiceRegionType.NorthAmerica,
            ServiceRegionType.EuropeFrance,
            ServiceRegionType.EuropeGermany,
            ServiceRegionType.Spain,
            ServiceRegionType.Portugal,
            ServiceRegionType.MiddleEast,
            ServiceRegionType.Asia,
            ServiceRegionType.GlobalStatistics,
            ServiceRegionType.CorpEn

        };

        /// <summary>
        /// The regions accepted by CurrentCountry and NavigateToRegionWhenCompanyChanged. World is
        /// accepted but has no display position, so it sorts among the unpositioned ones.
        /// </summary>
        private static readonly IReadOnlyList<ServiceRegionType> _supportedCountries = new[]
        {
            ServiceRegionType.Asia,
            ServiceRegionType.Australasia,
            ServiceRegionType.Brazil,
            ServiceRegionType.EuropeFrance,
            ServiceRegionType.EuropeGermany,
            ServiceRegionType.EuropeRussia,
            ServiceRegionType.EuropeUk,
            ServiceRegionType.Format,
            ServiceRegionType.GlobalChina,
            ServiceRegionType.GlobalJapan,
            ServiceRegionType.GlobalStatistics,
            ServiceRegionType.Japan,
            ServiceRegionType.KoreaStatistics,
            ServiceRegionType.KoreaKakao,
            ServiceRegionType.Latina,
            ServiceRegionType.Mena,
            ServiceRegionType.NorthAmerica,
            ServiceRegionType.Turkey,
            ServiceRegionType.World,
            ServiceRegionType.Kakao,
            ServiceRegionType.Netease,
            ServiceRegionType.India,
            ServiceRegionType.Taiwan
        };

        /// <summary>
        /// Configuration key of the region the user last chose.
        /// </summary>
        private const string CountryKey = "Country";

        #endregion

        #region Fields

        /// <summary>
        /// Both dependencies are lazy and resolved on the first use of a property or method.
        /// </summary>
        private readonly Lazy<IAppConfigurationService> _appConfigurationService;

        private readonly Lazy<INavigateService> _navigateService;

        #endregion

        public SplashRouter(Lazy<IAppConfigurationService> appConfigurationService, Lazy<INavigateService> navigateService)
        {
            _appConfigurationService = appConfigurationService;
            _navigateService = navigateService;
        }

        /// <summary>
        /// The region saved in the configuration when the splash accepts it, else World.
        /// </summary>
        public ServiceRegionType CurrentCountry =>
            Enum.TryParse(_appConfigurationService.Value.Get(CountryKey), out ServiceRegionType region) && _supportedCountries.Contains(region)
                ? region
                : ServiceRegionType.World;

        /// <summary>
        /// The accepted regions in display order; those without a display position follow, in their own order.
        /// </summary>
        public IReadOnlyList<ServiceRegionType> SupportedCountries =>
            _supportedCountries.OrderBy(x => _countryDisplayOrder.Contains(x) ? _countryDisplayOrder.ToList().IndexOf(x) : int.MaxValue).ToList();

        /// <summary>
        /// Saves an accepted region other than the current one and shows its splash.
        /// </summary>
        public bool NavigateToRegionWhenCompanyChanged(ServiceRegionType region)
        {
            // The comparison is with the region after its fallback. With nothing saved,
            // CurrentCountry is World, so choosing World returns false without saving.
            if (region == CurrentCountry || !_supportedCountries.Contains(region))
                return false;

            // The region is saved before the splash is shown, and it is also passed to the splash
            // directly.
            _appConfigurationService.Value.Save(CountryKey, region.ToString());
            _navigateService.Value.NavigateToSplash(region);
            return true;
        }
    }
}
