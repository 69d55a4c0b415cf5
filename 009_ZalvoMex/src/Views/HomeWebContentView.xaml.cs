using System.Windows.Controls;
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
        }
    }
}
