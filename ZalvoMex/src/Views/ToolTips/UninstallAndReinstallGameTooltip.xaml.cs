using System.Windows.Controls;

namespace ZalvoMex.Views.ToolTips {
    /// <summary>
    /// UninstallAndReinstallGameTooltip.xaml에 대한 상호 작용 논리
    /// </summary>
    public partial class UninstallAndReinstallGameTooltip {
        /// <summary>
        /// Only loads the XAML; text and layout are defined there.
        /// </summary>
        public UninstallAndReinstallGameTooltip() {
            InitializeComponent();
        }
    }
}
