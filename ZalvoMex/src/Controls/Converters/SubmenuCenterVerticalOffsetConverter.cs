using System;
using System.Globalization;
using System.Windows.Data;

namespace ZalvoMex.Controls.Converters
{
    public partial class SubmenuCenterVerticalOffsetConverter : IMultiValueConverter
    {
        /// <summary>
        /// Below this height the submenu is centered on its item; above it another offset applies.
        /// </summary>
        private const double CenterThresholdHeight = 300d;

        /// <summary>
        /// values[0] is the submenu's height, values[1] its item's: a short submenu is centred on
        /// the item, a taller one opens level with the item's top.
        /// </summary>
        public object Convert(object[] values, Type targetType, object parameter, CultureInfo culture)
        {
            var submenuHeight = values.Length > 0 && values[0] is double submenu ? submenu : 0d;
            var itemHeight = values.Length > 1 && values[1] is double item ? item : 0d;
            return submenuHeight < CenterThresholdHeight ? (itemHeight - submenuHeight) / 2 : 0d;
        }

        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, CultureInfo culture) => null;
    }
}
