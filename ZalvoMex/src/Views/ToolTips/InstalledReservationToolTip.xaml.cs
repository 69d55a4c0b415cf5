using System.Windows.Controls;

namespace ZalvoMex.Views.ToolTips {
    /// <summary>
    /// InstalledReservationToolTip.xaml에 대한 상호 작용 논리
    /// </summary>
    public partial class InstalledReservationToolTip {
        /// <summary>
        /// Only loads the XAML; this tooltip has no code-side state.
        /// </summary>
        public InstalledReservationToolTip() {
            InitializeComponent();
        }
    }
}
