using System;
using System.Globalization;

namespace Formula.Core.Extensions
{
    /// <summary>
    /// Extensions of <see cref="DateTime"/>.
    /// </summary>
    public static class DateTimeExtensions
    {
        /// <summary>
        /// ISO 8601 with milliseconds and the zone, e.g. "2024-05-01T09:30:00.123Z" for a UTC time.
        /// </summary>
        public static string ToIso8601Standard(this DateTime dateTime)
        {
            return dateTime.ToString("yyyy-MM-dd'T'HH:mm:ss.fffK", CultureInfo.InvariantCulture);
        }
    }
}
