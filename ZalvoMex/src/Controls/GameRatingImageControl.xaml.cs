/*
 * Code-behind for a user control that takes a game rating system and a set of display rating
 * systems as dependency properties, with no defaults, for its XAML to show.
 */
using System.Windows;
using System.Windows.Controls;
using Formula.Data.Game;

namespace ZalvoMex.Controls
{
    /// <summary>
    /// GameRatingImageControl.xaml에 대한 상호 작용 논리
    /// </summary>
    public partial class GameRatingImageControl : UserControl
    {
        public static readonly DependencyProperty GameRatingSystemProperty =
            DependencyProperty.Register(
                nameof(GameRatingSystem),
                typeof(GameRatingSystem),
                typeof(GameRatingImageControl));

        /// <summary>
        /// Holds the value as given; nothing in this class relates it to GameRatingSystem.
        /// </summary>
        public static readonly DependencyProperty GameDisplayRatingSystemsProperty =
            DependencyProperty.Register(
                nameof(GameDisplayRatingSystems),
                typeof(GameDisplayRatingSystems),
                typeof(GameRatingImageControl));
    }
}
