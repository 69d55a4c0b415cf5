using System;
using System.Globalization;
using System.Windows.Data;

namespace PurpleStyles.Converters
{
    /// <summary>
    /// Turns a character code (the value, or else the parameter) into the text of that character,
    /// for symbols that XAML text can't hold plainly.
    /// </summary>
    [ValueConversion(typeof(int), typeof(string))]
    public sealed class AsciiToCharConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            var code = value ?? parameter;
            return code == null ? string.Empty : ((char)System.Convert.ToInt32(code, CultureInfo.InvariantCulture)).ToString();
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture) =>
            value is string text && text.Length > 0 ? (object)(int)text[0] : Binding.DoNothing;
    }
}
