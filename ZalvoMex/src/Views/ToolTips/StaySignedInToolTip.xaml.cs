using System.Windows.Controls;

namespace ZalvoMex.Views.ToolTips {
    /// <summary>
    /// StaySignedInToolTip.xaml에 대한 상호 작용 논리
    /// </summary>
    public partial class StaySignedInToolTip {
        /// <summary>
        /// Only loads the XAML; content is defined there.
        /// </summary>
        public StaySignedInToolTip() {
            InitializeComponent();
        }
    }
}
