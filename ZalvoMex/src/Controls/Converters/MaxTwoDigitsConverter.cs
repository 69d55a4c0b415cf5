/*
 * Shows a count as its number up to 99, and as "99+" above that.
 */
using System;
using System.Globalization;
using System.Windows.Data;

namespace ZalvoMex.Controls.Converters
{
    public partial class MaxTwoDigitsConverter : IValueConverter
    {
        public const string MaxDigits = "99+";

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Null counts as 0, giving "0"; 100 gives "99+".
            var count = System.Convert.ToInt32(value ?? 0, culture);
            return count > 99 ? MaxDigits : count.ToString(culture);
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture) => Binding.DoNothing;
    }
}
