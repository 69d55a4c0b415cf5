/*
 * A ReactiveUI binding converter that writes a remaining TimeSpan as clock text, with hours capped
 * at 99.
 */
using System;
using ReactiveUI;
using Splat;

namespace ZalvoMex.Controls.Converters
{
    public partial class MaintenanceRemainingTimeConverter : IEnableLogger, IBindingTypeConverter
    {
        private const int MaxHours = 99;

        private readonly int _maxHours;

        public MaintenanceRemainingTimeConverter()
        {
            _maxHours = MaxHours;
        }

        /// <summary>
        /// 100 claims TimeSpan-to-string bindings; any other pair gets 0, which leaves it to other
        /// converters.
        /// </summary>
        public int GetAffinityForObjects(Type fromType, Type toType) =>
            fromType == typeof(TimeSpan) && toType == typeof(string) ? 100 : 0;

        /// <summary>
        /// Writes the remaining time as hh:mm:ss; past the cap it stays at the cap's last second,
        /// and a time already passed is 00:00:00.
        /// </summary>
        public bool TryConvert(object from, Type toType, object conversionHint, out object result)
        {
            // Any other input, null included, logs a warning and fails the conversion.
            if (!(from is TimeSpan remaining))
            {
                this.Log().Warn($"Not a remaining time: {from}");
                result = null;
                return false;
            }

            if (remaining < TimeSpan.Zero)
            {
                remaining = TimeSpan.Zero;
            }

            // Uses TotalHours, not Hours, so days fold in: 1 day 2:03:04 gives "26:03:04", while
            // 120 hours gives "99:59:59".
            var hours = (int)remaining.TotalHours;
            result = hours > _maxHours
                ? $"{_maxHours:00}:59:59"
                : $"{hours:00}:{remaining.Minutes:00}:{remaining.Seconds:00}";
            return true;
        }
    }
}
