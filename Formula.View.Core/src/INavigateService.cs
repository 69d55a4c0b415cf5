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

        /// <summary>
        /// Shows the content view model in the adorner over the main shell, which its close button closes.
        /// </summary>
        void ShowAdorner(CALVENIXViewModelBase contentViewModel);

        /// <summary>
        /// Closes the content the adorner shows.
        /// </summary>
        void CloseAdorner();
    }
}
