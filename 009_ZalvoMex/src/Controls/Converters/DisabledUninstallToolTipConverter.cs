using System.Windows.Data;
using PurpleStyles.Converters;

namespace ZalvoMex.Controls.Converters
{
    public partial class DisabledUninstallToolTipConverter : IMultiValueConverter
    {
        private readonly AsciiToCharConverter _asciiToCharConverter;
    }
}
