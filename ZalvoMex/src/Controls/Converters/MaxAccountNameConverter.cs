/*
 * Shortens an account name longer than a character limit to its start followed by "...".
 */
using System;
using System.Globalization;
using System.Windows.Data;

namespace ZalvoMex.Controls.Converters
{
    public partial class MaxAccountNameConverter : IValueConverter
    {
        private const int DefaultLimitLength = 16;

        private const string LimitSuffix = "...";

        /// <summary>
        /// The parameter, when it is a number, replaces the default limit.
        /// </summary>
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            var name = value as string ?? string.Empty;
            // A parameter that doesn't parse as an integer, null included, falls back to 16.
            var limit = int.TryParse(parameter?.ToString(), out var length) ? length : DefaultLimitLength;
            // With the default of 16, a 20-character name keeps its first 16 characters and ends
            // up 19 long.
            return name.Length > limit ? name.Substring(0, limit) + LimitSuffix : name;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture) => Binding.DoNothing;
    }
}
