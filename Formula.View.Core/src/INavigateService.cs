using Formula.Data.Models;

namespace Formula.View.Core
{
    /// <summary>
    /// Navigates between the launcher's views.
    /// </summary>
    public interface INavigateService
    {
        /// <summary>
        /// Shows the splash of the service region, from which the region's sign-in follows.
        /// </summary>
        void NavigateToSplash(ServiceRegionType region);
    }
}
