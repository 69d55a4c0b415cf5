using System.ComponentModel;
using Formula.Core.Extensions;
using ZalvoMex.Models;

namespace ZalvoMex.Helpers
{
    public static class FileSizeHelper
    {
        /// <summary>
        /// 1024 bytes per unit step, for example 1536 bytes shows as 1.50 KB with F2.
        /// </summary>
        private const int TenBit = 1024;
        private const string DefaultStringFormat = "F2"; // 소숫점 2번째자리까지

        /// <summary>
        /// <paramref name="bytes"/> in <paramref name="unit"/> with the unit's label; bit units count
        /// eight to a byte.
        /// </summary>
        public static string ToSizeString(long bytes, SizeUnit unit)
        {
            bool bits = unit == SizeUnit.KiloBit || unit == SizeUnit.MegaBit;
            bool mega = unit == SizeUnit.MegaBit || unit == SizeUnit.MegaByte;
            double value = bytes * (bits ? 8d : 1d) / (mega ? TenBit * TenBit : TenBit);
            return $"{value.ToString(DefaultStringFormat)} {unit.GetAttribute<DescriptionAttribute>().Description}";
        }
    }
}
