/*
 * A one-way WPF multi-value converter that puts a formatted date in place of the {OpenDate} token
 * in a super title.
 */
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Data;
using Formula.Core;
using ZalvoMex.Extensions;
using ZalvoMex.Services;
using ZalvoMex.Services.Modules;
using ZalvoMex.ViewModels;

namespace ZalvoMex.Controls.Converters
{
    /// <summary>
    /// ZalvoMexNext OpenDateConverter
    /// * 구조
    ///   + 슈퍼타이틀, 오픈일, ...
    /// </summary>
    public class OpenDateConverter : IMultiValueConverter
    {
        #region Constants

        private const string OpenDateReplaceString = "{OpenDate}";
        /// <summary>
        /// Custom format pattern. The dots and spaces are literal, but ':' is the culture's time
        /// separator, so the culture passed in shapes the output.
        /// </summary>
        private const string OpenDateFormat = "yyyy. MM. dd. HH:mm";

        #endregion Constants

        /// <summary>
        /// values[0] is the super title, values[1] the open date that takes the token's place.
        /// </summary>
        public object Convert(object[] values, Type targetType, object parameter, CultureInfo culture)
        {
            // A missing or non-string first value becomes empty, so the whole result is then
            // empty.
            var superTitle = values.Length > 0 ? values[0] as string ?? string.Empty : string.Empty;
            // A missing or non-DateTime second value removes the token rather than leaving it in
            // the text.
            var openDate = values.Length > 1 && values[1] is DateTime date ? date.ToString(OpenDateFormat, culture) : string.Empty;
            return superTitle.Replace(OpenDateReplaceString, openDate);
        }

        /// <summary>
        /// Returns null, so bindings using this converter cannot write values back.
        /// </summary>
        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, CultureInfo culture) => null;
    }
}
