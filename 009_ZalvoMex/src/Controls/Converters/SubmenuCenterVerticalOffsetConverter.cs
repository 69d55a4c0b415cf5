using System.Windows.Data;

namespace ZalvoMex.Controls.Converters
{
    public partial class SubmenuCenterVerticalOffsetConverter : IMultiValueConverter
    {
        /// <summary>
        /// Below this height the submenu is centered on its item; above it another offset applies.
        /// </summary>
        private const double CenterThresholdHeight = 300d;
    }
}
