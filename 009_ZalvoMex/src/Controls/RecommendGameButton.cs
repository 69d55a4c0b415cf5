using System.Windows;
using System.Windows.Controls;

namespace ZalvoMex.Controls
{
    public partial class RecommendGameButton : Button
    {
        public static readonly DependencyProperty GameTitleProperty
                    = DependencyProperty.Register(
                        nameof(GameTitle),
                        typeof(string),
                        typeof(RecommendGameButton),
                        new PropertyMetadata(null));
    }
}
