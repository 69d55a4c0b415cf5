/*
 * Backs a user control that shows game cards. Its dependency properties carry the items, the
 * container style, the selection action and the sizes. GameCardSize picks a square edge, which is
 * written into both ItemWidth and ItemHeight. The constructor and the property's change callback
 * both run OnGameCardSizeChanged, so the two sizes follow GameCardSize from the start and after
 * every change.
 */
using System;
using System.Reactive.Disposables;
using System.Reactive.Linq;
using System.Windows;
using System.Windows.Controls;
using Formula.Data.Game;
using ZalvoMex.Models;
using ZalvoMex.Models.GameCard;

namespace ZalvoMex.Controls
{
    /// <summary>
    /// Ordered from smallest to largest. Only Max, Large and Medium have an edge of their own; any
    /// other value gets the Small edge.
    /// </summary>
    public enum GameCardSize
    {
        Small,
        Medium,
        Large,
        Max,
    }

    /// <summary>
    /// GameCardViewControl.xaml에 대한 상호 작용 논리
    /// </summary>
    public partial class GameCardViewControl : UserControl
    {
        #region Dependency Properties

        /// <summary>
        /// No metadata, so null until set.
        /// </summary>
        public static readonly DependencyProperty ItemContainerStyleProperty
            = DependencyProperty.Register(
                nameof(ItemContainerStyle),
                typeof(Style),
                typeof(GameCardViewControl));

        /// <summary>
        /// 0 until layout sets a width; code that divides by this width must handle zero.
        /// </summary>
        public static readonly DependencyProperty ListContentWidthProperty
            = DependencyProperty.Register(
                nameof(ListContentWidth),
                typeof(double),
                typeof(GameCardViewControl),
                new PropertyMetadata(0d));

        /// <summary>
        /// OnGameCardSizeChanged writes this. The 0 default lasts only until the constructor runs.
        /// </summary>
        public static readonly DependencyProperty ItemWidthProperty
            = DependencyProperty.Register(
                nameof(ItemWidth),
                typeof(double),
                typeof(GameCardViewControl),
                new PropertyMetadata(0d));

        /// <summary>
        /// OnGameCardSizeChanged sets it to the same value as ItemWidth.
        /// </summary>
        public static readonly DependencyProperty ItemHeightProperty
            = DependencyProperty.Register(
                nameof(ItemHeight),
                typeof(double),
                typeof(GameCardViewControl),
                new PropertyMetadata(0d));

        /// <summary>
        /// A plain Action rather than an ICommand, null until set, so a caller has to check it
        /// before invoking.
        /// </summary>
        public static readonly DependencyProperty SelectCardItemCommandProperty
            = DependencyProperty.Register(
                nameof(SelectCardItemCommand),
                typeof(Action<CardItem>),
                typeof(GameCardViewControl));

        /// <summary>
        /// Typed as object, so any collection or value can be bound; null until set.
        /// </summary>
        public static readonly DependencyProperty ItemsSourceProperty =
            DependencyProperty.Register(
                nameof(ItemsSource),
                typeof(object),
                typeof(GameCardViewControl));

        /// <summary>
        /// The callback runs only on a change, never for the Small default. That is why the
        /// constructor calls OnGameCardSizeChanged itself.
        /// </summary>
        public static readonly DependencyProperty GameCardSizeProperty =
            DependencyProperty.Register(
                nameof(GameCardSize),
                typeof(GameCardSize),
                typeof(GameCardViewControl),
                new PropertyMetadata(GameCardSize.Small, (d, e) => ((GameCardViewControl)d).OnGameCardSizeChanged((GameCardSize)e.NewValue)));

        /// <summary>
        /// Large unless set; no change callback is registered for it.
        /// </summary>
        public static readonly DependencyProperty ContentSizeProperty =
            DependencyProperty.Register(
                nameof(ContentSize),
                typeof(MyGameContentSize),
                typeof(GameCardViewControl),
                new PropertyMetadata(MyGameContentSize.Large));

        #endregion

        #region Fields

        /// <summary>
        /// Card edge length for each GameCardSize, in device-independent pixels: Max 390, Large
        /// 276, Medium 231, Small 208.
        /// </summary>
        private const int MaxItemWidthHeight = 390;

        private const int LargeItemWidthHeight = 276;

        private const int MediumItemWidthHeight = 231;

        private const int SmallItemWidthHeight = 208;

        private EventHandler<CardItem> _cardItemSelected;

        #endregion

        public Style ItemContainerStyle
        {
            get => (Style)GetValue(ItemContainerStyleProperty);
            set => SetValue(ItemContainerStyleProperty, value);
        }

        public double ListContentWidth
        {
            get => (double)GetValue(ListContentWidthProperty);
            set => SetValue(ListContentWidthProperty, value);
        }

        public double ItemWidth
        {
            get => (double)GetValue(ItemWidthProperty);
            set => SetValue(ItemWidthProperty, value);
        }

        public double ItemHeight
        {
            get => (double)GetValue(ItemHeightProperty);
            set => SetValue(ItemHeightProperty, value);
        }

        public Action<CardItem> SelectCardItemCommand
        {
            get => (Action<CardItem>)GetValue(SelectCardItemCommandProperty);
            set => SetValue(SelectCardItemCommandProperty, value);
        }

        public object ItemsSource
        {
            get => GetValue(ItemsSourceProperty);
            set => SetValue(ItemsSourceProperty, value);
        }

        public GameCardSize GameCardSize
        {
            get => (GameCardSize)GetValue(GameCardSizeProperty);
            set => SetValue(GameCardSizeProperty, value);
        }

        public MyGameContentSize ContentSize
        {
            get => (MyGameContentSize)GetValue(ContentSizeProperty);
            set => SetValue(ContentSizeProperty, value);
        }

        public GameCardViewControl()
        {
            // Without this call, ItemWidth and ItemHeight would stay 0 while GameCardSize keeps
            // its Small default.
            OnGameCardSizeChanged(GameCardSize);
        }

        /// <summary>
        /// A card is square, with the edge of its size.
        /// </summary>
        private void OnGameCardSizeChanged(GameCardSize gameCardSize)
        {
            // The chained assignment sets ItemHeight first, then ItemWidth to the same edge.
            // Example: Medium gives 231 for both. Any value other than Max, Large or Medium gives
            // 208, an undefined cast value included.
            ItemWidth = ItemHeight = gameCardSize == GameCardSize.Max ? MaxItemWidthHeight
                : gameCardSize == GameCardSize.Large ? LargeItemWidthHeight
                : gameCardSize == GameCardSize.Medium ? MediumItemWidthHeight
                : SmallItemWidthHeight;
        }
    }
}
