using System;
using System.Globalization;
using System.Windows.Data;
using PurpleStyles.Converters;

namespace ZalvoMex.Controls.Converters
{
    public partial class DisabledCheckFilesToolTipConverter : IMultiValueConverter
    {
        private readonly AsciiToCharConverter _asciiToCharConverter = new AsciiToCharConverter();

        /// <summary>
        /// The values come in pairs, a condition that disables the button and the message that
        /// tells of it; the tooltip lists the message of each condition that holds, one a line,
        /// after the mark whose character code is the parameter.
        /// </summary>
        public object Convert(object[] values, Type targetType, object parameter, CultureInfo culture) =>
            DisabledTooltip.Join(values, (string)_asciiToCharConverter.Convert(null, typeof(string), parameter, culture));

        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, CultureInfo culture) => null;
    }
}
