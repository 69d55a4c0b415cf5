using System.Windows.Data;
using PurpleStyles.Converters;

namespace ZalvoMex.Controls.Converters
{
    public partial class DisabledRunTooltipConverter : IMultiValueConverter
    {
        private readonly AsciiToCharConverter _asciiToCharConverter;
    }
}
