using System;
using System.Globalization;
using System.Windows;
using System.Windows.Data;

namespace PurpleStyles.Converters
{
    /// <summary>
    /// A converter that transforms the value into a visibility state.
    /// </summary>
    /// <remarks>
    /// Visibility rules: <br />
    /// • Text String: Checks for null or whitespace to determine visibility. <br />
    /// • Other values: Checks for null to determine visibility.
    /// </remarks>
    [ValueConversion(typeof(object), typeof(Visibility))]
    public sealed class NullVisibilityConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Any string parameter containing "rev" in any letter case, such as "Reverse", swaps
            // the two results. A non-string parameter gives the normal mapping.
            var isReverse = parameter is string param && param.ToLower().Contains("rev");

            var visibleVisibility = isReverse ? Visibility.Collapsed : Visibility.Visible;
            // Hidden results use Collapsed, so the element also gives up its layout space.
            var hiddenVisibility = isReverse ? Visibility.Visible : Visibility.Collapsed;

            // String type check
            if (value is string strVal)
            {
                // A whitespace-only string such as "  " is treated the same as null.
                return string.IsNullOrWhiteSpace(strVal) ? hiddenVisibility : visibleVisibility;
            }

            // Check for null
            return value == null ? hiddenVisibility : visibleVisibility;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // This converter is one-way only; a TwoWay binding that writes back will throw here.
            throw new NotImplementedException();
        }
    }
}
