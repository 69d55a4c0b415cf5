using System.Windows.Controls;
using ReactiveUI;
using ZalvoMex.Views.Bases;

namespace ZalvoMex.Views
{
    /// <summary>
    /// HomeWebContentView.xaml에 대한 상호 작용 논리
    /// </summary>
    public partial class HomeWebContentView : HomeWebContentViewBase
    {
        /// <summary>
        /// InitializeComponent loads the XAML; named elements stay null until it has run.
        /// </summary>
        public HomeWebContentView()
        {
            InitializeComponent();
            // The home browser goes into the view's host when it shows; the view model, activated with the view, follows
            // the home page's state and the window's return from the tray meanwhile.
            this.WhenActivated(d => ViewModel?.Attach(BrowserHost));
        }
    }
}
