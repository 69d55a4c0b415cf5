using System.Windows.Data;

namespace ZalvoMex.Controls.Converters
{
    public partial class WindowSizeConverter : IValueConverter
    {
        /// <summary>
        /// Smallest window size, in pixels, that is still treated as maximized.
        /// </summary>
        private const int MaximizedMinSize = 600;
    }
}
