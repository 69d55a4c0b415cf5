/*
 * Reports the current and supported service regions, and navigates when the region's company
 * changes, returning a bool.
 */
using Formula.Data.Models;
using System.Collections.Generic;

namespace ZalvoMex.Services
{
    public interface ISplashRouter
    {
        ServiceRegionType CurrentCountry { get; }

        IReadOnlyList<ServiceRegionType> SupportedCountries { get; }

        bool NavigateToRegionWhenCompanyChanged(ServiceRegionType region);
    }
}
