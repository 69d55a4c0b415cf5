using System;
using System.Globalization;
using System.Linq;
using System.Windows;
using System.Windows.Data;

namespace ZalvoMex.Controls.Converters
{
    public partial class EnumToVisibilityConverter : IValueConverter
    {
        private bool _isInverted;

        /// <summary>
        /// Shows the element when the value is NOT one of the parameter's names.
        /// </summary>
        public bool IsInverted
        {
            get => _isInverted;
            set => _isInverted = value;
        }

        /// <summary>
        /// Visible when the enum value is one of the names the parameter lists, comma-separated.
        /// </summary>
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            var names = (parameter?.ToString() ?? string.Empty).Split(',').Select(x => x.Trim());
            var matches = value != null && names.Contains(value.ToString());
            return matches != _isInverted ? Visibility.Visible : Visibility.Collapsed;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture) => Binding.DoNothing;
    }
}
