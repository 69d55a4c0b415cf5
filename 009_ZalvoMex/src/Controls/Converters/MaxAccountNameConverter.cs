using System.Windows.Data;

namespace ZalvoMex.Controls.Converters
{
    public partial class MaxAccountNameConverter : IValueConverter
    {
        /// <summary>
        /// Names longer than 16 characters are cut, and LimitSuffix is added after them.
        /// </summary>
        private const int DefaultLimitLength = 16;

        private const string LimitSuffix = "...";
    }
}
