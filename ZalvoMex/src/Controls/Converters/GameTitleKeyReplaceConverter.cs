/*
 * A multi-binding converter that puts the game title in place of every "{Game}" in a text.
 */
using System;
using System.Globalization;
using System.Windows.Data;

namespace ZalvoMex.Controls.Converters
{
    public partial class GameTitleKeyReplaceConverter : IMultiValueConverter
    {
        private const string GameTitleReplaceKey = "{Game}";

        /// <summary>
        /// values[0] is the text, values[1] the game title.
        /// </summary>
        public object Convert(object[] values, Type targetType, object parameter, CultureInfo culture)
        {
            // A missing or non-string value counts as empty, so ("Play {Game}", null) gives "Play
            // ".
            var text = values.Length > 0 ? values[0] as string ?? string.Empty : string.Empty;
            var title = values.Length > 1 ? values[1] as string ?? string.Empty : string.Empty;
            return text.Replace(GameTitleReplaceKey, title);
        }

        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, CultureInfo culture) => null;
    }
}
