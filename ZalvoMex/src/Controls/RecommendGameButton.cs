/*
 * A button that carries a game title as a dependency property, so the title can be bound in
 * markup.
 */
using System.Windows;
using System.Windows.Controls;

namespace ZalvoMex.Controls
{
    public partial class RecommendGameButton : Button
    {
        /// <summary>
        /// Null until set.
        /// </summary>
        public static readonly DependencyProperty GameTitleProperty
                    = DependencyProperty.Register(
                        nameof(GameTitle),
                        typeof(string),
                        typeof(RecommendGameButton),
                        new PropertyMetadata(null));

        public string GameTitle
        {
            get => (string)GetValue(GameTitleProperty);
            set => SetValue(GameTitleProperty, value);
        }
    }
}
