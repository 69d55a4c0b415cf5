using System.Windows.Data;

namespace ZalvoMex.Controls.Converters
{
    public partial class EnumToVisibilityConverter : IValueConverter
    {
        private bool _isInverted;
    }
}
