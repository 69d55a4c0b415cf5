using System.Windows.Data;
using PurpleStyles.Converters;

namespace ZalvoMex.Controls.Converters
{
    public partial class DisabledUpdateTooltipConverter : IMultiValueConverter
    {
        private readonly AsciiToCharConverter _asciiToCharConverter;
    }
}
