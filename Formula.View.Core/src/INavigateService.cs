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
        /// Shows the content view model in the adorner over the main shell, with or without the adorner's close button.
        /// </summary>
        void ShowAdorner(CALVENIXViewModelBase contentViewModel, bool showClose);

        /// <summary>
        /// Closes the content the adorner shows.
        /// </summary>
        void CloseAdorner();
    }
}
