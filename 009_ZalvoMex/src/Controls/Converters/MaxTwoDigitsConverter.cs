using System.Windows.Data;

namespace ZalvoMex.Controls.Converters
{
    public partial class MaxTwoDigitsConverter : IValueConverter
    {
        /// <summary>
        /// Shown in place of any count that does not fit in two digits, that is above 99.
        /// </summary>
        public const string MaxDigits = "99+";
    }
}
