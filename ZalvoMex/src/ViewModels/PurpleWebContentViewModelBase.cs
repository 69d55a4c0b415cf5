using System;
using ReactiveUI;
using Splat;

namespace ZalvoMex.ViewModels
{
    /// <summary>
    /// Web content base; the home URI change handler is stored in a field so subscribers can be
    /// added and removed.
    /// </summary>
    public class PurpleWebContentViewModelBase : CALVENIXContentViewModelBase, IWebContentMenuViewModel
    {
        private EventHandler<EventArgs> _homeUriChanged;

        /// <summary>
        /// Whether the web view is attached; it is kept apart from the path it shows.
        /// </summary>
        private bool _isAttached;

        private string _path;

        private readonly ILogger _logger = Locator.Current.GetService<ILogger>();

        public bool Clicked { get; set; }

        public event EventHandler<EventArgs> HomeUriChanged { add => _homeUriChanged += value; remove => _homeUriChanged -= value; }

        public string HomeUri => _path;

        public bool IsAttached { get => _isAttached; set => this.RaiseAndSetIfChanged(ref _isAttached, value); }

        /// <summary>
        /// Keeps the home address and tells the subscribers; the web content goes there when asked
        /// to navigate.
        /// </summary>
        public void SetHomeUri(string homeUri, bool navigate)
        {
            _logger?.Write($"{GetType().Name} home: {homeUri} (navigate: {navigate})", LogLevel.Debug);
            _path = homeUri;
            this.RaisePropertyChanged(nameof(HomeUri));
            _homeUriChanged?.Invoke(this, EventArgs.Empty);
            if (navigate)
                Navigate(homeUri);
        }

        /// <summary>
        /// Shows the address in the web content; a content with a browser of its own does it.
        /// </summary>
        protected virtual void Navigate(string uri)
        {
        }
    }
}
