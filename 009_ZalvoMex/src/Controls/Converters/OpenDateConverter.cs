using System.Windows;
using System.Windows.Data;
using Formula.Core;
using ZalvoMex.Extensions;
using ZalvoMex.Services;
using ZalvoMex.Services.Managers;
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

        /// <summary>
        /// Token replaced with the formatted open date.
        /// </summary>
        private const string OpenDateReplaceString = "{OpenDate}";
        /// <summary>
        /// HH is the 24-hour clock; the date parts are separated by a dot and a space.
        /// </summary>
        private const string OpenDateFormat = "yyyy. MM. dd. HH:mm";

        #endregion Constants
    }
}
