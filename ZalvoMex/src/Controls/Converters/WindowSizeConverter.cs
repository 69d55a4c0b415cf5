using System;
using System.Globalization;
using System.Windows.Data;

namespace ZalvoMex.Controls.Converters
{
    public partial class WindowSizeConverter : IValueConverter
    {
        /// <summary>
        /// Smallest window size, in pixels, that is still treated as maximized.
        /// </summary>
        private const int MaximizedMinSize = 600;

        /// <summary>
        /// True for a window size at which the window counts as maximized.
        /// </summary>
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture) =>
            value is IConvertible size && size.ToDouble(culture) >= MaximizedMinSize;

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture) => Binding.DoNothing;
    }
}
