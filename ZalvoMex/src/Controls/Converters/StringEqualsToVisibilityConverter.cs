using System;
using System.Globalization;
using System.Windows;
using System.Windows.Data;

namespace ZalvoMex.Controls.Converters
{
    public partial class StringEqualsToVisibilityConverter : IValueConverter
    {
        private bool _isInverted;

        /// <summary>
        /// Shows the element when the value differs from the parameter.
        /// </summary>
        public bool IsInverted
        {
            get => _isInverted;
            set => _isInverted = value;
        }

        /// <summary>
        /// Visible when the value's text equals the parameter's.
        /// </summary>
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture) =>
            string.Equals(value?.ToString(), parameter?.ToString(), StringComparison.Ordinal) != _isInverted ? Visibility.Visible : Visibility.Collapsed;

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture) => Binding.DoNothing;
    }
}
