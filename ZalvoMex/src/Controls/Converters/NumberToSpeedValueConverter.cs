using System;
using System.Globalization;
using System.Windows.Data;
using ZalvoMex.Models;

namespace ZalvoMex.Controls.Converters
{
    public partial class NumberToSpeedValueConverter : IMultiValueConverter
    {
        private const SpeedUnit DefaultSpeedUnit = SpeedUnit.MegaBytePerSecond;

        /// <summary>
        /// Two decimal places, for example 12.345 shows as "12.35".
        /// </summary>
        private const string DefaultFormat = "F2";

        /// <summary>
        /// values[0] is the speed in bytes per second, values[1] the unit to show it in (the
        /// default unit when it is missing); the number alone, in steps of 1000, bits eight to a
        /// byte.
        /// </summary>
        public object Convert(object[] values, Type targetType, object parameter, CultureInfo culture)
        {
            var bytesPerSecond = values.Length > 0 && values[0] is IConvertible number ? number.ToDouble(culture) : 0d;
            var unit = values.Length > 1 && values[1] is SpeedUnit speedUnit ? speedUnit : DefaultSpeedUnit;
            var bits = unit == SpeedUnit.KiloBitPerSecond || unit == SpeedUnit.MegaBitPerSecond;
            var mega = unit == SpeedUnit.MegaBitPerSecond || unit == SpeedUnit.MegaBytePerSecond;
            return (bytesPerSecond * (bits ? 8d : 1d) / (mega ? 1000d * 1000d : 1000d)).ToString(DefaultFormat, culture);
        }

        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, CultureInfo culture) => null;
    }
}
