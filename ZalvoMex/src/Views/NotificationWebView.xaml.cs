/*
 * Code-behind of the notification web view. Once loaded it puts the browser keyed by the view
 * model's dispatcher menu into its web view host. It then asks the web contents controller to
 * navigate that browser to the view model's home address.
 */
using ZalvoMex.Cef;
using ZalvoMex.Services.WebService;
using Splat;

namespace ZalvoMex.Views
{
   /// <summary>
   /// NotificationWebView.xaml에 대한 상호 작용 논리
   /// </summary>
   public partial class NotificationWebView
   {
      private readonly ILogger _logger;

      private readonly IWebContentsController _webContentsController;

      public NotificationWebView()
      {
         InitializeComponent();
         _logger = Locator.Current.GetService<ILogger>();
         _webContentsController = Locator.Current.GetService<IWebContentsController>();
         // The dispatcher menu's browser goes into the web view, on the page's home address.
         Loaded += (sender, e) =>
         {
            // Without a view model there is neither a key nor an address, so nothing is attached.
            if (ViewModel == null)
               return;
            _logger?.Write($"Notification page of {ViewModel.DispatcherMenu}: {ViewModel.HomeUri}", LogLevel.Debug);
            // Here the browser manager comes from the locator at load time, and the dispatcher
            // menu string serves both as the browser key and as the name passed to Navigate.
            Locator.Current.GetService<ChromiumWebBrowserManager>().GetOrCreate(new WebBrowserKey(ViewModel.DispatcherMenu, false, BrowserPlatform.Wpf)).Attach(GeneralWebView);
            _webContentsController.Navigate(ViewModel.DispatcherMenu, ViewModel.HomeUri);
         };
      }
   }
}
