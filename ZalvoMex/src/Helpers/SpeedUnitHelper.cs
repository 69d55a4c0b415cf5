using System.ComponentModel;
using Formula.Core.Extensions;
using ZalvoMex.Models;

namespace ZalvoMex.Helpers
{
    public static class SpeedUnitHelper
    {
        /// <summary>
        /// Decimal 1000 steps, unlike byte sizes, so 1500 bytes per second shows as 1.50 KB/s.
        /// </summary>
        private const int DecimalNumber = 1000;
        private const string DefaultStringFormat = "F2"; // 소숫점 2번째자리까지

        /// <summary>
        /// <paramref name="bytesPerSecond"/> in <paramref name="unit"/> with the unit's label; bit
        /// units count eight to a byte.
        /// </summary>
        public static string ToSpeedString(double bytesPerSecond, SpeedUnit unit)
        {
            bool bits = unit == SpeedUnit.KiloBitPerSecond || unit == SpeedUnit.MegaBitPerSecond;
            bool mega = unit == SpeedUnit.MegaBitPerSecond || unit == SpeedUnit.MegaBytePerSecond;
            double value = bytesPerSecond * (bits ? 8d : 1d) / (mega ? DecimalNumber * DecimalNumber : DecimalNumber);
            return $"{value.ToString(DefaultStringFormat)} {unit.GetAttribute<DescriptionAttribute>().Description}";
        }
    }
}
