using ReactiveUI;
using Splat;

namespace ZalvoMex.Controls.Converters
{
    public partial class MaintenanceRemainingTimeConverter : IEnableLogger, IBindingTypeConverter
    {
        /// <summary>
        /// Remaining time is capped at 99 hours so that it fits in two digits.
        /// </summary>
        private const int MaxHours = 99;

        private readonly int _maxHours;
    }
}
