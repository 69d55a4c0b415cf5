using System.Windows.Data;
using ZalvoMex.Models;

namespace ZalvoMex.Controls.Converters
{
    public partial class NumberToSpeedValueConverter : IMultiValueConverter
    {
        private const SpeedUnit DefaultSpeedUnit = SpeedUnit.MegaBytePerSecond;

        /// <summary>
        /// Two decimal places, for example 12.345 shows as "12.35".
        /// </summary>
        private const string DefaultFormat = "F2";
    }
}
