using System.Windows;
using ReactiveUI;
using Splat;

namespace ZalvoMex.Controls.Converters
{
    public partial class BoolToVisibilityConverter : IEnableLogger, IBindingTypeConverter
    {
        private readonly Visibility _hideVisibility;
    }
}
