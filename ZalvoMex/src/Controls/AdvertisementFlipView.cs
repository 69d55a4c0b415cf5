/*
 * Shows one item at a time and animates each change of SelectedItem. Two presenters share
 * ItemTemplate: the new item goes on the top presenter and the old one on the presenter beneath
 * it. Flip then slides both sideways over 350 ms while the old one fades out. ItemsSource is read
 * only to pick the direction of the slide from the positions of the two items. The grid clips its
 * children, so the 48-pixel slide never draws outside it.
 */
using System;
using System.Collections;
using System.Linq;
using System.Reactive.Disposables;
using System.Reactive.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Media.Animation;
using ReactiveUI;

namespace ZalvoMex.Controls
{
    public partial class AdvertisementFlipView : Grid
    {
        #region Dependency Properties

        /// <summary>
        /// Only Flip reads this, to order the old and new items; changing it does not change the
        /// item shown.
        /// </summary>
        public static readonly DependencyProperty ItemsSourceProperty =
            DependencyProperty.Register(
                nameof(ItemsSource),
                typeof(IEnumerable),
                typeof(AdvertisementFlipView));

        /// <summary>
        /// Each change calls Flip with the old and new values. Setting the value it already holds
        /// raises no callback and so no animation.
        /// </summary>
        public static readonly DependencyProperty SelectedItemProperty =
            DependencyProperty.Register(
                nameof(SelectedItem),
                typeof(object),
                typeof(AdvertisementFlipView),
                new PropertyMetadata(null, (d, e) => ((AdvertisementFlipView)d).Flip(e.OldValue, e.NewValue)));

        /// <summary>
        /// Copied to both presenters, so an item looks the same whether it is coming in or going
        /// out.
        /// </summary>
        public static readonly DependencyProperty ItemTemplateProperty =
            DependencyProperty.Register(
                nameof(ItemTemplate),
                typeof(DataTemplate),
                typeof(AdvertisementFlipView),
                new PropertyMetadata(null, (d, e) => ((AdvertisementFlipView)d).OnItemTemplateChanged((DataTemplate)e.NewValue)));

        #endregion

        #region Fields

        /// <summary>
        /// Distance in pixels that the incoming and outgoing items slide during a flip.
        /// </summary>
        private const double DefaultTransitionDistance = 48d;

        /// <summary>
        /// Both presenters animate over these 350 ms, so that the old and new items move in step.
        /// </summary>
        private static readonly Duration TransitionDuration = new Duration(TimeSpan.FromMilliseconds(350));

        /// <summary>
        /// This one easing instance serves the slide of both presenters and the fade of the
        /// outgoing one.
        /// </summary>
        private static readonly IEasingFunction TransitionEasing = new CucticBezierEaseOut();

        /// <summary>
        /// Two presenters let the outgoing item stay visible while the incoming one slides in.
        /// </summary>
        private readonly ContentPresenter _currentPresenter;
        private readonly ContentPresenter _previousPresenter;

        /// <summary>
        /// Only X is animated. These are render transforms, so the slide moves the drawing without
        /// changing the layout.
        /// </summary>
        private readonly TranslateTransform _currentTransform;
        private readonly TranslateTransform _previousTransform;

        #endregion

        public IEnumerable ItemsSource
        {
            get => (IEnumerable)GetValue(ItemsSourceProperty);
            set => SetValue(ItemsSourceProperty, value);
        }

        public object SelectedItem
        {
            get => GetValue(SelectedItemProperty);
            set => SetValue(SelectedItemProperty, value);
        }

        public DataTemplate ItemTemplate
        {
            get => (DataTemplate)GetValue(ItemTemplateProperty);
            set => SetValue(ItemTemplateProperty, value);
        }

        public AdvertisementFlipView()
        {
            _previousTransform = new TranslateTransform();
            _currentTransform = new TranslateTransform();
            _previousPresenter = new ContentPresenter { RenderTransform = _previousTransform };
            _currentPresenter = new ContentPresenter { RenderTransform = _currentTransform };
            // Added before the current presenter, so the grid draws the current one above it.
            Children.Add(_previousPresenter);
            Children.Add(_currentPresenter);
            // Cuts off the part of each presenter that slides past the grid's edges.
            ClipToBounds = true;
        }

        private void OnItemTemplateChanged(DataTemplate itemTemplate)
        {
            _previousPresenter.ContentTemplate = itemTemplate;
            _currentPresenter.ContentTemplate = itemTemplate;
        }

        /// <summary>
        /// The new item slides in while the old one slides out and fades: from the right when the
        /// new item comes later in ItemsSource, from the left when it comes earlier.
        /// </summary>
        private void Flip(object oldItem, object newItem)
        {
            _previousPresenter.Content = oldItem;
            _currentPresenter.Content = newItem;
            // With no item on one side there is nothing to slide from or to. The new item, or
            // nothing, shows at once and no animation starts.
            if (oldItem == null || newItem == null)
            {
                _previousPresenter.Content = null;
                return;
            }

            var items = ItemsSource?.Cast<object>().ToList();
            // IndexOf gives -1 for an item that is not in the list. Example: with items A, B, C,
            // old C (index 2) and new A (index 0), 0 < 2 gives -1, so the new item enters from the
            // left. Old A with new C, or no ItemsSource at all, gives 1, so it enters from the
            // right.
            var direction = items != null && items.IndexOf(newItem) < items.IndexOf(oldItem) ? -1 : 1;
            // The incoming item moves from 48 pixels on the entry side (+48 from the right, -48
            // from the left) to 0.
            _currentTransform.BeginAnimation(TranslateTransform.XProperty, new DoubleAnimation(direction * DefaultTransitionDistance, 0, TransitionDuration) { EasingFunction = TransitionEasing });
            // The outgoing item moves from 0 to 48 pixels on the opposite side, so both move the
            // same way.
            _previousTransform.BeginAnimation(TranslateTransform.XProperty, new DoubleAnimation(0, -direction * DefaultTransitionDistance, TransitionDuration) { EasingFunction = TransitionEasing });
            var fadeOut = new DoubleAnimation(1, 0, TransitionDuration) { EasingFunction = TransitionEasing };
            // Once the old item has faded out, it is dropped from the lower presenter.
            fadeOut.Completed += (s, e) => _previousPresenter.Content = null;
            _previousPresenter.BeginAnimation(OpacityProperty, fadeOut);
        }
    }
}
