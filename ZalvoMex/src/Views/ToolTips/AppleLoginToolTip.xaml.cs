using System.Windows.Controls;

namespace ZalvoMex.Views.ToolTips {
    /// <summary>
    /// AppleLoginToolTip.xaml에 대한 상호 작용 논리
    /// </summary>
    public partial class AppleLoginToolTip {
        /// <summary>
        /// Only loads the XAML; all content lives there.
        /// </summary>
        public AppleLoginToolTip() {
            InitializeComponent();
        }
    }
}
