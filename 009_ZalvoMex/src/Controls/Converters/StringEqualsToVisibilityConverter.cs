using System.Windows.Data;

namespace ZalvoMex.Controls.Converters
{
    public partial class StringEqualsToVisibilityConverter : IValueConverter
    {
        private bool _isInverted;
    }
}
