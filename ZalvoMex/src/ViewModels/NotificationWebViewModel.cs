namespace ZalvoMex.ViewModels
{
    /// <summary>
    /// Notification web page; the dispatcher menu is fixed at construction.
    /// </summary>
    public class NotificationWebViewModel : PurpleWebContentViewModelBase
    {
        private readonly string _dispatcherMenu;

        public NotificationWebViewModel(string dispatcherMenu)
        {
            _dispatcherMenu = dispatcherMenu;
        }

        /// <summary>
        /// The menu whose notifications the page shows.
        /// </summary>
        public string DispatcherMenu => _dispatcherMenu;
    }
}
