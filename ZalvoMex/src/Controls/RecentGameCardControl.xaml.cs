/*
 * Registers three dependency properties on the recent-games card control, so XAML can bind a flag,
 * a card-selection command and a set of card item covers to it.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace ZalvoMex.Controls
{
    /// <summary>
    /// Control to handle the UI for the recent games.
    /// </summary>
    public partial class RecentGameCardControl : UserControl
    {
        /// <summary>
        /// Registered without metadata, so the value is false until it is bound or set.
        /// </summary>
        public static readonly DependencyProperty HasRecentGamesProperty =
            DependencyProperty.Register(nameof(HasRecentGames), typeof(bool),
                typeof(RecentGameCardControl));

        /// <summary>
        /// With no metadata, this property is null until a command is bound.
        /// </summary>
        public static readonly DependencyProperty SelectCardItemCommandProperty =
            DependencyProperty.Register(nameof(SelectCardItemCommand), typeof(ICommand),
                typeof(RecentGameCardControl));

        /// <summary>
        /// Also null by default, so consumers must tolerate a missing item set.
        /// </summary>
        public static readonly DependencyProperty RecentGameCardItemsProperty =
            DependencyProperty.Register(nameof(RecentGameCardItems), typeof(IGameCardItemCovers),
                typeof(RecentGameCardControl));
    }
}
