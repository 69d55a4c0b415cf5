using System;
using System.Windows;
using Formula.Core;
using Formula.Core.Diagnostics;
using Formula.View.Core;
using Formula.View.Core.Navigation;
using JetBrains.Annotations;
using ZalvoMex.Services.SignIn;
using Formula.Data.Models;
using System.Collections.Generic;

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
        /// Order in which service regions are listed for display; a region missing here has no
        /// defined position in the list, and reordering changes what the user sees.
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
        /// Regions the splash accepts. This set differs from the display order above, so a region
        /// can be supported without a display position and the reverse; keep both lists in step
        /// when adding one.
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

        #endregion

        #region Fields

        private readonly Lazy<IAppConfigurationService> _appConfigurationService;

        private readonly Lazy<INavigateService> _navigateService;

        #endregion
    }
}
