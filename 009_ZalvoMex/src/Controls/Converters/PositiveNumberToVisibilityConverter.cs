using System.Windows;
using System.Windows.Data;
using PurpleStyles.Converters;
using ReactiveUI;
using Splat;

namespace ZalvoMex.Controls.Converters
{
    [ValueConversion(typeof(Visibility), typeof(bool))]
    public sealed partial class PositiveNumberToVisibilityConverter : PositiveToVisibilityConverter, IEnableLogger, IBindingTypeConverter
    {
        public static readonly PositiveNumberToVisibilityConverter Default;
    }
}
