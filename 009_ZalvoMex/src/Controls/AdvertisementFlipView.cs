using System;
using System.Collections;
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

        public static readonly DependencyProperty ItemsSourceProperty =
            DependencyProperty.Register(
                nameof(ItemsSource),
                typeof(IEnumerable),
                typeof(AdvertisementFlipView));

        public static readonly DependencyProperty SelectedItemProperty =
            DependencyProperty.Register(
                nameof(SelectedItem),
                typeof(object),
                typeof(AdvertisementFlipView));

        public static readonly DependencyProperty ItemTemplateProperty =
            DependencyProperty.Register(
                nameof(ItemTemplate),
                typeof(DataTemplate),
                typeof(AdvertisementFlipView));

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

        private static readonly IEasingFunction TransitionEasing = new CucticBezierEaseOut();

        /// <summary>
        /// Two presenters let the outgoing item stay visible while the incoming one slides in.
        /// </summary>
        private readonly ContentPresenter _currentPresenter;
        private readonly ContentPresenter _previousPresenter;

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
            get => (object)GetValue(SelectedItemProperty);
            set => SetValue(SelectedItemProperty, value);
        }

        public DataTemplate ItemTemplate
        {
            get => (DataTemplate)GetValue(ItemTemplateProperty);
            set => SetValue(ItemTemplateProperty, value);
        }
    }
}
