using System.Windows.Data;

namespace ZalvoMex.Controls.Converters
{
    public partial class GameTitleKeyReplaceConverter : IMultiValueConverter
    {
        /// <summary>
        /// Placeholder in the text that is replaced with the game title.
        /// </summary>
        private const string GameTitleReplaceKey = "{Game}";
    }
}
