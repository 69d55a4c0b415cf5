/*
 * Code-behind for a recommended-games card control. It declares the dependency properties its XAML
 * binds to: the items and two single game items, the action to run when an item is chosen, the
 * card spacing and two font sizes. Two window-width constants sit beside them.
 */
using System;
using System.Collections.Generic;
using System.Reactive.Linq;
using System.Reactive.Subjects;
using System.Windows;
using System.Windows.Controls;
using Formula.Data.Game;
using ZalvoMex.Models.RecommendGame;

namespace ZalvoMex.Controls
{
    /// <summary>
    ///     RecommendGameCardControl.xaml에 대한 상호 작용 논리
    /// </summary>
    public partial class RecommendGameCardControl : UserControl
    {
        #region Dependency Properties

        /// <summary>
        /// Typed as a plain Action&lt;RecommendGameItem&gt; rather than a command, so a binding
        /// must supply a delegate that takes the item.
        /// </summary>
        public static readonly DependencyProperty SelectCardItemCommandProperty
           = DependencyProperty.Register(
               nameof(SelectCardItemCommand),
               typeof(Action<RecommendGameItem>),
               typeof(RecommendGameCardControl));

        public static readonly DependencyProperty RecommendGameItemsProperty
            = DependencyProperty.Register(
                nameof(RecommendGameItems),
                typeof(IEnumerable<RecommendGameItem>),
                typeof(RecommendGameCardControl));

        /// <summary>
        /// Game1Item and Game2Item are separate properties; nothing in this class fills them from
        /// RecommendGameItems.
        /// </summary>
        public static readonly DependencyProperty Game1ItemProperty
            = DependencyProperty.Register(
                nameof(Game1Item),
                typeof(RecommendGameItem),
                typeof(RecommendGameCardControl));

        public static readonly DependencyProperty Game2ItemProperty
            = DependencyProperty.Register(
                nameof(Game2Item),
                typeof(RecommendGameItem),
                typeof(RecommendGameCardControl));

        /// <summary>
        /// Registered without metadata, so the spacing is 0 until set.
        /// </summary>
        public static readonly DependencyProperty CardSpacingProperty
            = DependencyProperty.Register(
                nameof(CardSpacing),
                typeof(double),
                typeof(RecommendGameCardControl));

        /// <summary>
        /// Typed as int with a default of 14, so the property system takes only int values for it;
        /// GameTitleFontSize below works the same way with 20.
        /// </summary>
        public static readonly DependencyProperty RecommendTitleFontSizeProperty =
            DependencyProperty.Register(
                nameof(RecommendTitleFontSize),
                typeof(int),
                typeof(RecommendGameCardControl),
                new PropertyMetadata(14));

        public static readonly DependencyProperty GameTitleFontSizeProperty =
            DependencyProperty.Register(
                nameof(GameTitleFontSize),
                typeof(int),
                typeof(RecommendGameCardControl),
                new PropertyMetadata(20));

        #endregion

        private const int SmallWindowWidth = 960;

        private const int MediumWindowWidth = 1462;
    }
}
