using System;
using System.Globalization;
using System.Windows;
using System.Windows.Data;

namespace PurpleStyles.Converters
{
    /// <summary>
    /// Shows an element for a number above zero and collapses it otherwise (null or not a number
    /// included).
    /// </summary>
    [ValueConversion(typeof(object), typeof(Visibility))]
    public class PositiveToVisibilityConverter : IValueConverter
    {
        public virtual object Convert(object value, Type targetType, object parameter, CultureInfo culture) =>
            IsPositive(value) ? Visibility.Visible : Visibility.Collapsed;

        public virtual object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture) => Binding.DoNothing;

        private static bool IsPositive(object value) =>
            value is IConvertible number && double.TryParse(number.ToString(CultureInfo.InvariantCulture), NumberStyles.Float, CultureInfo.InvariantCulture, out var result) && result > 0;
    }
}
